/*
 * Holds player HP in 0 to 1. mUpdate counts down a short invincibility timer after each hit, and
 * every change is pushed to ScoreManage's HP display.
 */
using UnityEngine;

/// <summary>
/// 玩家血量: 1 为满, 0 为死亡; 受伤后短时间内不再受伤
/// </summary>
public class PlayerState : ManageTemplate<PlayerState>
{
    private const float _invincibleTime = 0.5f;

    private float _hp;
    private float _invincible;

    public float mHP
    {
        get { return _hp; }
    }

    public void mAwake()
    {
        _hp = 1f;
        _invincible = 0;
    }

    public void mUpdate()
    {
        if (_invincible > 0)
            _invincible -= Time.deltaTime;
    }

    /// <summary>
    /// 正数回血 (绿色), 负数受伤 (红色和受伤遮罩)
    /// </summary>
    public void mAddHP(float value)
    {
        // Once HP is 0, both healing and damage are ignored until mAwake resets it.
        if (_hp <= 0) return;
        if (value < 0)
        {
            // Only damage starts or checks the timer, so healing still applies while the player is
            // invincible.
            if (_invincible > 0) return;
            _invincible = _invincibleTime;
        }

        _hp = Mathf.Clamp01(_hp + value);
        // Float rounding can leave a tiny positive value after the last hit. Values under 0.001
        // are snapped to 0 so that PlayerDeath's check of mHP > 0 sees the death.
        if (_hp < 0.001f) _hp = 0;

        ManageTemplate<ScoreManage>.Instance.mIsAddorSub = value > 0;
        ManageTemplate<ScoreManage>.Instance.mSetHPUI(_hp);
    }
}
