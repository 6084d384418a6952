/*
 * Blinks the object in a loop. It waits a random time between mMinTime and mMaxTime, then squashes
 * the y scale to 0 and back to 1 by mScaleValue per frame, and starts over.
 */
using UnityEngine;

public class ObjBlinking : MonoBehaviour
{
    // 执行动画的时间
    public float mScaleValue = 0.1f, mMaxTime = 7.0f;
    public float mMinTime;
    float _temp;//执行动画缩放变量
    bool _change;//缩放改变bool值
    ITime _time;
    /// <summary>
    /// Phase counter: 0 picks a delay, 1 waits for it, and any other value runs the blink.
    /// </summary>
    int _waitChange;
    float _waitTime;

    void Start()
    {
        _temp = 1; _change = true; _time = new ITime(); _waitChange = 0; _waitTime = 0;
    }

    void Update()
    {
        Blinking();
    }

    void Blinking()
    {
        if (_waitChange == 0)
        {
            _waitTime = Random.Range(mMinTime, mMaxTime);
            _waitChange++;
        }
        else if (_waitChange == 1)
        {
            // The ITime accumulator resets itself when it fires, so each wait starts from zero.
            if (_time.mDeltaTime(_waitTime)) _waitChange++;
        }
        else if (BlinkAni())
        {
            _waitChange = 0;
        }
    }

    bool BlinkAni()
    {
        if (_change)//实现闪烁变化
        {
            if (_temp <= 0)//缩小到0的时候换变换回来
            {
                _temp = 0;
                transform.localScale = new Vector3(1, _temp, 1);
                _change = false;
            }
            else
            {
                // The step is per frame, not scaled by time. With 0.1 this takes about ten frames
                // down and ten up, so the speed follows the frame rate.
                _temp -= mScaleValue;
                transform.localScale = new Vector3(1, _temp, 1);
            }
        }
        else
        {
            if (_temp >= 1) // 成真等待下一次闪烁
            {
                _temp = 1;
                transform.localScale = new Vector3(1, _temp, 1);
                _change = true;
                // Returns true only when full height is reached again, which sends Blinking back
                // to phase 0.
                return true;
            }

            _temp += mScaleValue;
            transform.localScale = new Vector3(1, _temp, 1);
        }
        return false;
    }
}
