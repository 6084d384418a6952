/*
 * Runs the avatar-selection panel. Awake shows the gold total and then initialises the scroll,
 * purchasing and scroll-effect helpers in that order, because the last one reads the avatar
 * elements that IScrollInit builds. Update forwards to the scroll effect and polls the purchase
 * manager: a finished purchase marks the selected hero as owned, and a failure plays the failed
 * panel. The buttons either load a scene with an owned hero or start buying the selected one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CALNELIA.Purchase;


public class AvatarPanelManage : ControllerSingleton<AvatarPanelManage>
{
    // Class Methods
    public void Btn_LoadLevel(int sceneID)
    {
        //检查玩家当前选中的英雄购买状态
        if (_prefs.mGetHeroPurchaseData(PlayerGlobal.mRoleID))
        {
            // An owned selection becomes the saved hero; otherwise PlayerGlobal.mRoleID falls back
            // to the saved hero, so an unowned hero is never carried into the scene.
            _prefs.mCurrentHero = PlayerGlobal.mRoleID; //纠正玩家当前英雄所持有的英雄状态
        }
        else
        {
            PlayerGlobal.mRoleID = _prefs.mCurrentHero; //纠正玩家当前英雄所持有的英雄状态
        }
        SceneManager.LoadSceneAsync(sceneID); //点击开始按钮跳转场景
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel(0.1f);
    }

    public void Btn_BuyAvatar(int sceneID)
    {
        if (_prefs.mGetHeroPurchaseData(PlayerGlobal.mRoleID))
        {
            _prefs.mCurrentHero = PlayerGlobal.mRoleID;
            SceneManager.LoadSceneAsync(sceneID);
        }
        else
        {
            // The loading panel stays open until Update sees the purchase end.
            _purchase.Buy(4);
            _loadingPanel.SetBool("IsOpen", true);
        }
        _menuAudio.ButtonDown();
    }

    // Unity3D Callbacks
    private void Awake()
    {
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _purchase = ControllerSingleton<PurchaseManager>.Instance;
        _menuAudio = ManageTemplate<PanelOpenAudioManager>.Instance; //菜单音效控制脚本
        // A negative combined total is shown as a fixed label instead of a number.
        if (_prefs.mGold + _prefs.mPropUnlockGold < 0)
        {
            _txtGold.text = ">> PLUTE <<";
        }
        else
        {
            _txtGold.text = IMathf.ThousandSeparator(_prefs.mGold + _prefs.mPropUnlockGold);
        }

        ManageTemplate<IScrollInit>.Instance.mAwake();
        ManageTemplate<AvatarPurchasing>.Instance.mAwake();
        ManageTemplate<IScrollAvatarEffect>.Instance.mAwake();
    }

    private void Update()
    {
        ManageTemplate<IScrollAvatarEffect>.Instance.mUpdate();

        #region 商品购买状态机
        if (_purchase.State == PurchaseManager.PurchaseState.Finished)
        {
            ManageTemplate<AvatarPurchasing>.Instance.mPurchaseFinished();
            _loadingPanel.SetBool("IsOpen", false);
            // Resetting the state to Null means each purchase result is handled on one frame only.
            _purchase.State = PurchaseManager.PurchaseState.Null;
        }
        else if (_purchase.State == PurchaseManager.PurchaseState.Failded)
        {
            _Failedpanel.SetTrigger("start");
            _loadingPanel.SetBool("IsOpen", false);
            _purchase.State = PurchaseManager.PurchaseState.Null;
        }
        #endregion
    }

    // Class Members
    [HideInInspector]
    public Animator _loadingPanel;

    [HideInInspector]
    public Animator _Failedpanel;

    [HideInInspector]
    public Text _txtGold;

    public AnimationCurve mScaleCurve;

    [HideInInspector]
    public Image mImgPrice;

    [HideInInspector]
    public Image mImgPlay;

    [HideInInspector]
    public Material mMaterial;

    private IPrefsManage _prefs;

    private PurchaseManager _purchase;

    private PanelOpenAudioManager _menuAudio;
}
