using UnityEngine;

/// <summary>
/// 时间控制器
/// </summary>
public class ITime
{
    /// <summary>
    /// mFrame fires once every frame+2 calls.
    /// </summary>
    int _basicTime;//帧的迭代变量
    float _tempTime;

    // 通过帧数检测
    public bool mFrame(int frame)
    {
        if (_basicTime > frame)
        {
            _basicTime = 0;
            return true;
        }
        else
        {
            _basicTime++;
            return false;
        }
    }

    /// <summary>
    /// Fires on the first call after more than delayTime seconds in total; the time past the limit
    /// is dropped.
    /// </summary>
    public bool mDeltaTime(float delayTime)
    {
        _tempTime += Time.deltaTime;
        if (_tempTime > delayTime)
        {
            _tempTime = 0;
            return true;
        }
        return false;
    }
}
