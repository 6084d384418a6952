/*
 * Three-digit gold number reveal. CalNumber picks the digits, sets their sprites and hides them
 * behind cycling digits. While _isStart is set, Play moves the cycling sprite on one digit per
 * frame. OnEnd(i) shows the real digit at position i.
 */
using UnityEngine;

public class z_number : ControllerSingleton<z_number>
{
    public bool _isStart, _isEnd;
    public int _minValue, _maxValue;
    [HideInInspector] public int _goldNum;
    public SpriteRenderer[] _numRenderers, _bnumRenderers;//SpriteRenderers数组
    public Sprite[] _numSprites, _bnumSprites;//不同Sprite数组
    private int _num1, _num2, _num3, _bnum;

    void Awake()
    {
        CalNumber();
    }

    void Update()
    {
        if (_isStart)
            Play();
    }

    public void OnStart()
    {
        _isStart = true;
    }

    public void OnEnd(int count)
    {
        // Shows the real digit at index count and hides the cycling one above it.
        _numRenderers[count].enabled = true;
        _bnumRenderers[count].enabled = false;
    }

    void Play()
    {
        // Cycles 1 to 9 and then 0, so _bnumSprites needs 10 entries.
        if (++_bnum >= 10) _bnum = 0;
        // All three cycling renderers show the same sprite. A position already shown by OnEnd is
        // disabled, so it no longer changes.
        _bnumRenderers[0].sprite = _bnumRenderers[1].sprite = _bnumRenderers[2].sprite = _bnumSprites[_bnum];

    }

    public void CalNumber()
    {
        // Random.Range with ints excludes the max, so _num1 is from _minValue to _maxValue-1. The
        // top value becomes _maxValue with zeros below it. For example, with min 1 and max 5, a
        // draw of 4 gives 500, and a draw of 2 with 7 and 3 gives 273.
        _num1 = Random.Range(_minValue, _maxValue);

        if (_num1 >= _maxValue - 1)
        {
            // _numSprites must therefore have an entry at index _maxValue.
            _num1 = _maxValue;

            _num2 = _num3 = 0;
        }
        else
        {
            _num2 = Random.Range(0, 10);

            _num3 = Random.Range(0, 10);
        }

        _goldNum = _num1 * 100 + _num2 * 10 + _num3;

        _numRenderers[0].sprite = _numSprites[_num1];//让三个数字的Sprite等于定好的数
        _numRenderers[1].sprite = _numSprites[_num2];
        _numRenderers[2].sprite = _numSprites[_num3];

        _bnum = 0;

        // The loop bound comes from _numRenderers but also indexes _bnumRenderers, so both arrays
        // need the same length, at least 3.
        for (int i=0; i < _numRenderers.Length; i++)//设置没有停止前的显示效果
        {
            _numRenderers[i].enabled = false;
            _bnumRenderers[i].enabled = true;
        }
    }
}
