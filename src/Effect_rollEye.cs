/*
 * Applies one pose at a time from an array of local positions, scales and rotations to an eye
 * transform. Rolling steps through the array cyclically, and the idle state is the last pose.
 */
using UnityEngine;

/// <summary>
/// 眼睛的一个姿态
/// </summary>
public struct EyeTransform
{
    public Vector2 mPos;
    public Vector3 mScale;
    public Quaternion mRot;

    public EyeTransform(Vector2 pos, Vector3 scale, Quaternion rot)
    {
        mPos = pos;
        mScale = scale;
        mRot = rot;
    }
}

/// <summary>
/// 转眼睛: 每次 mSetState(true) 换到下一个姿态, mSetState(false) 回到最后一个 (静止) 姿态
/// </summary>
public class Effect_rollEye
{
    private EyeTransform[] _et;
    private Transform _eye;
    private int _index;

    public Effect_rollEye(EyeTransform[] et, Transform eye)
    {
        _et = et;
        _eye = eye;
        mSetState(false);
    }

    public void mSetState(bool isRoll)
    {
        // For example, with four poses, rolling from index 3 gives 0, then 1, 2, 3 and 0 again,
        // while false gives 3. The array needs at least one pose: with none, the modulo divides by
        // zero and index -1 is out of range, and the constructor already calls this.
        _index = isRoll ? (_index + 1) % _et.Length : _et.Length - 1;
        _eye.localPosition = _et[_index].mPos;
        _eye.localScale = _et[_index].mScale;
        _eye.localRotation = _et[_index].mRot;
    }
}
