/*
 * Gives a scale pop. mDo snaps localScale to the targets, and Update shrinks each axis linearly
 * back to the scale read at Awake over _speed seconds. With the defaults and an origin of 1, x
 * falls about 3.33 per second and y about 0.33 per second, and both reach 1 after 0.3 s.
 */
using UnityEngine;

public class Effect_Jump : MonoBehaviour
{
    #region Fields
    [SerializeField]
    public float _targetX = 2f, _targetY = 1.1f, _speed = 0.3f;
    private float _originX, _originY;
    bool _isJumpHP = false;
    float x, y;
    #endregion
    #region UnityMethods
    void Awake()
    {
        _originX = transform.localScale.x;
        _originY = transform.localScale.y;
    }
    void Update()
    {
        if (_isJumpHP)
        {
            x = transform.localScale.x - ((_targetX - _originX) / _speed) * Time.deltaTime;
            y = transform.localScale.y - ((_targetY - _originY) / _speed) * Time.deltaTime;
            // Each axis clamps at its origin. The pop ends only when both have clamped, and z is
            // always set to 1.
            if (x <= _originX)
            {
                x = _originX;
            }
            if (y <= _originY)
            {
                y = _originY;
            }
            if (x <= _originX && y <= _originY)
            {
                _isJumpHP = false;
            }
            transform.localScale = new Vector3(x, y, 1);
        }
    }
    #endregion
    #region Methods
    public void mDo() { _isJumpHP = true; transform.localScale = new Vector3(_targetX, _targetY, 1); }
    #endregion
}
