/*
 * Each frame tilts _sub by up to _speed degrees and shifts this object's y by up to 0.02, both
 * driven by one sine of time.
 */
using UnityEngine;

public class CloudClick : MonoBehaviour
{
    public Transform _sub;

    private float _sway;

    public float _speed = 15;

    private void Start()
    {
        
    }
    private void Update()
    {
        _sway = Mathf.Sin(Time.time * 5);
        _sub.rotation = Quaternion.Euler(new Vector3(0, 0, _sway * _speed));
        transform.position = new Vector2(transform.position.x, transform.position.y + (_sway / 50));
    }
}
