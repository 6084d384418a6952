/*
 * Plays a one-shot scale pulse: Play restarts the timer, and each frame Update advances it by
 * _speed per second and sets a uniform local scale from _curve. When the time reaches 1 the timer
 * resets, the scale is taken from the curve at 0, and the pulse stops.
 */
using UnityEngine;

public class AvatarButtonFlash : ControllerSingleton<AvatarButtonFlash>
{
    public AnimationCurve _curve;
    
    private bool _isStart;
    private float _t;

    private float _size;

    public float _speed = 1.0f;

	void Start()
    {
        _isStart = false;
        _t = _size = 0;
    }
	
	void Update()
    {
		if(_isStart)
        {
            _t += Time.deltaTime * _speed;

            if(_t >= 1)
            {
                _size = _curve.Evaluate(1);
                _t = 0;
                _isStart = false;
            }

            _size = _curve.Evaluate(_t);
            transform.localScale = new Vector3(_size, _size, _size);
        }
    }

    public void Play()
    {
        _isStart = true;
        _t = 0;
    }
}
