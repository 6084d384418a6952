/*
 * Scales the object evenly by _curve evaluated at _t. _t rises from 0 to 1 at _speed per second
 * and then wraps, and on the frame it wraps the scale is set to exactly 1.
 */
using UnityEngine;

public class ObjBreathing : MonoBehaviour
{
    public AnimationCurve _curve;
    public float _speed = 1;
    float _t, _scale;

    void Update()
    {
        _t += Time.deltaTime * _speed;

        if (_t >= 1)
        {
            _t = 0;
            _scale = 1;
        }
        else
            _scale = _curve.Evaluate(_t);

        transform.localScale = new Vector3(_scale, _scale, _scale);
    }
}
