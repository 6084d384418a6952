/*
 * Decides when a free gift is due. GetGoldCount counts gold eaten. Once more than 18 have been
 * eaten, mCalculationFreeGift records an effective round in IPrefsManage and resets the count. On
 * every second effective round it picks a hero or gold gift for mGiftType. mAwake clears the type
 * and the count.
 */
using UnityEngine;

public class FreeGiftManage : ManageTemplate<FreeGiftManage>
{
    public enum GiftType { Null, Golds, Hero };
    
    private const int _maxInnings = 2;  //吃英雄或金币的轮次
    private const int _maxEat = 18;     //有效吃金币的限制

    private GiftType _giftType;
    public GiftType mGiftType { get { return _giftType; } }

    private int _eat;

    private bool _isEffective//检测函式
    {
        get {
            if (_eat > _maxEat) return true;

            return false;
        }
    }

    public void mAwake()
    {
        _giftType = GiftType.Null;
        _eat = 0;
    }

    /// <summary>
    /// 计算免费礼物相关方法...
    /// </summary>
    public bool mCalculationFreeGift()
    {
        if (_isEffective)
        {
            ManageTemplate<IPrefsManage>.Instance.mEffectiveNum++;  //有效回合数增加...
            _eat = 0;            //重置猫吃的数目...
        }
        else return false;

        int num = ManageTemplate<IPrefsManage>.Instance.mEffectiveNum;

        if (num % _maxInnings == 0)
        {
            // Gold is chosen when every hero is unlocked; otherwise hero is chosen when every prop
            // is unlocked.
            if (ManageTemplate<IPrefsManage>.Instance.mIsAllHerosUnlocked)
            {
                _giftType = GiftType.Golds;
                return true;
            }

            if (ManageTemplate<IPrefsManage>.Instance.mIsAllPropsUnlocked)
            {
                _giftType = GiftType.Hero;
                return true;
            }

            // With neither flag set, the type alternates: round 2 gives 2/2=1, odd, so Golds;
            // round 4 gives 2, even, so Hero.
            if ((num / _maxInnings % 2) == 0)
                _giftType = GiftType.Hero;
            else
                _giftType = GiftType.Golds;

            return true;
        }

        return false;
    }

    /// <summary>
    /// 供TAG组件调用...
    /// </summary>
    public void GetGoldCount()
    {
        _eat++;
    }
}
