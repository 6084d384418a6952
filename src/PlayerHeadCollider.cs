/*
 * Damages the player when the head enters a trigger tagged PlayerBody, or when PlayerManage calls
 * mHit at a board edge.
 */
using UnityEngine;

/// <summary>
/// 蛇头的触发器: 检查打开时 (mIsCheck), 撞到自己的身体或棋盘边界扣血
/// </summary>
public class PlayerHeadCollider : ControllerSingleton<PlayerHeadCollider>
{
    private const float _damage = 0.25f;

    public bool mIsCheck = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "PlayerBody")
            mHit();
    }

    public void mHit()
    {
        // Each hit is a quarter of full HP. Four hits that are at least PlayerState's
        // invincibility time apart take full HP to 0.
        if (mIsCheck)
            ManageTemplate<PlayerState>.Instance.mAddHP(-_damage);
    }
}
