/*
 * Fills the end-of-game texts from ScoreManage and the saved prefs when the open animation fires.
 * It runs the gold-based unlock check, shows an unlock popup if the number of unlocked props grew,
 * and opens the gift panel when a free gift was calculated.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算面板: 显示分数, 最高分和金币; 金币按价格顺序解锁道具; 有免费礼物时打开礼物面板
/// </summary>
public class ScoreboardPanelManage : ControllerSingleton<ScoreboardPanelManage>
{
    public Text _txtScore, _txtBest, _txtGold;

    /// <summary>
    /// 动画事件: 面板打开时
    /// </summary>
    public void Event_OpenScrose()
    {
        _txtScore.text = IMathf.ThousandSeparator(ManageTemplate<ScoreManage>.Instance.mGetScore);
        _txtBest.text = IMathf.ThousandSeparator(ManageTemplate<IPrefsManage>.Instance.mBest);

        // This is also public so it can run again after a gift changes the gold.
        OnUpdatePropScore();

        if (ManageTemplate<FreeGiftManage>.Instance.mGiftType != FreeGiftManage.GiftType.Null)
            UIGlobal.mGiftPanel.SetBool("IsOpen", true);
    }

    /// <summary>
    /// 用存下的金币解锁道具并刷新金币显示 (礼物之后也调用)
    /// </summary>
    public void OnUpdatePropScore()
    {
        IPrefsManage prefs = ManageTemplate<IPrefsManage>.Instance;
        int unlocked = prefs.mPropUnlockData;

        // The call is made with 0, and its effect is read only through the unlock count recorded
        // just before.
        ManageTemplate<BuyPrizeBase>.Instance.Purchase_Gold(0);

        if (prefs.mPropUnlockData > unlocked)
        {
            // The sprite index is the new count minus one. For example, going from 2 to 3 shows
            // sprites[2]. If several props unlock at once, only the last one is shown.
            UIGlobal.mUnlockPropIcon.GetComponent<Image>().sprite = PropGlobal.sprites[prefs.mPropUnlockData - 1];
            UIGlobal.mUnlockPropPanel.SetBool("IsOpen", true);
            UIGlobal.mUnlockPropIcon.SetBool("IsOpen", true);
        }

        if (prefs.mIsAllPropsUnlocked)
            _txtGold.text = ">> PLUTE <<";
        else
            _txtGold.text = IMathf.ThousandSeparator(prefs.mGold + prefs.mPropUnlockGold);
    }
}
