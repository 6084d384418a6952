/*
 * Flashes a UI Image to a given colour and fades it back to the colour it had at Awake. The fade
 * takes about 1/_speed seconds; for example, _speed 2 takes 0.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class Effect_ChangeColor : MonoBehaviour
{
    #region Awake_Start
    void Awake()
    {
        _isStart = false;
        _time = 0;
        _img = GetComponent<Image>();
        _baseColor = _img.color;
    }
    #endregion
    #region FieldsAndProps
    [SerializeField]
    public float _speed;
    bool _isStart;
    Color _color;
    Color _baseColor;
    float _time;
    Image _img;
    #endregion
    #region Methods

    void Update()
    {
        if (_isStart)
        {
            _time += _speed * Time.deltaTime;
            _img.color = Color.Lerp(_color, _baseColor, _time);
            if (_time > 1)
            {
                _time = 0;
                _isStart = false;
            }
        }
    }
    /// <summary>
    /// _time is not reset here, so a call during a fade keeps the progress already made.
    /// </summary>
    public void mDo(Color color)
    {
        _isStart = true;
        _color = color;
        _img.color = _color;
    }
    #endregion
}
