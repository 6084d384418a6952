/*
 * Keeps the buy/play images and the avatar heads in step with purchase data. SetImageSwitch shows
 * the play image for an owned hero and the price image otherwise, and mPurchaseFinished records
 * the selected hero as bought. mAwake copies AvatarPanelManage's two image references, so that
 * panel must exist before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色购买相关
/// </summary>
public class AvatarPurchasing : ManageTemplate<AvatarPurchasing>
{
    // Class Methods
    /// <summary>
    /// 根据角色选中时切换价格显示[已购买则显示开始按钮，否则显示价格图片
    /// </summary>
    public void SetImageSwitch(int id)
    {
        if(this._prefs.mGetHeroPurchaseData(id))
        {
            _imgPrice.enabled = false;
            _imgPlay.enabled = true;
        }
        else
        {
            _imgPrice.enabled = true;
            _imgPlay.enabled = false;
        }
    }

    /// <summary>
    /// 按钮购买循环处理
    /// </summary>
    public void mPurchaseFinished()
    {
        _prefs.mSetHeroPurchaseData(PlayerGlobal.mRoleID, true);  //购买成功，写入该英雄的状态为已购买状态
        this.SetImageSwitch(PlayerGlobal.mRoleID);                //则切换价格显示为开始按钮
        // Clearing the material and setting the colour to white undoes the locked styling that
        // IScrollInit gave this head.
        Image currentRoleImage = _isi.mAvatarElement[PlayerGlobal.mRoleID].GetComponent<Image>();
        currentRoleImage.material = null;
        currentRoleImage.color = Color.white;
    }

    // Class Methods
    public void mAwake()
    {
        _isi = ManageTemplate<IScrollInit>.Instance;
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _imgPrice = ControllerSingleton<AvatarPanelManage>.Instance.mImgPrice;
        _imgPlay = ControllerSingleton<AvatarPanelManage>.Instance.mImgPlay;
    }

    // Class Members
    private Image _imgPrice;
    private Image _imgPlay;
    private IScrollInit _isi;
    private IPrefsManage _prefs;
}
