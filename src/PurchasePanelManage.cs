/*
 * Runs the store panel. Btn_Buy maps a button index to a product index, starts the purchase and
 * shows the loading panel. Update polls PurchaseManager.State each frame. On Finished it hides the
 * loading panel and loads level 3. On failure it shows the failed panel.
 */
using UnityEngine;
using CALNELIA.Purchase;
using UnityEngine.UI;

public class PurchasePanelManage : PanelBehaviour
{
    [SerializeField]
    public Animator _loadingPanel, _FailedPanel, _PurchasedPanel;
    [SerializeField]
    public Text _txt_faild;

    PanelOpenAudioManager _menuAudio;
    #region Fields
    PurchaseManager _purchase;
    #endregion

    #region Unity_Methods
    void Start()
    {
        _menuAudio = PanelOpenAudioManager.Instance;
        _purchase = CALNELIA.Purchase.PurchaseManager.Instance;
    }

    void Update()
    {
        if (_purchase.State == PurchaseManager.PurchaseState.Finished)
        {
            _loadingPanel.SetBool("IsOpen", false);
            // Resetting State to Null makes each outcome handled only once, not on every frame.
            _purchase.State = PurchaseManager.PurchaseState.Null;
            Btn_LoadLevelAsync(3);
        }
        else if (_purchase.State == PurchaseManager.PurchaseState.Failded)
        {
            _FailedPanel.SetTrigger("start");
            _loadingPanel.SetBool("IsOpen", false); 
            _purchase.State = PurchaseManager.PurchaseState.Null;
        }
    }

    #endregion

    #region Method
    /// <summary>
    /// 购买按键
    /// </summary>
    /// <param name="id">购买项目索引</param>
    public void Btn_Buy(int id)
    {
        _purchase.Buy(GetProductID(id));
        _loadingPanel.SetBool("IsOpen", true);
        _menuAudio.ButtonDown();

    }
    public void Btn_Back()
    {

        Btn_LoadLevelAsync(1);
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel(0.1f);
    }
    /// <summary>
    /// Maps the button order to the product order: 0 to 0, 1 to 3, 2 to 2 and 3 to 1. Any other id
    /// falls through to 0.
    /// </summary>
    int GetProductID(int id)
    {
        int temp = 0;
        if (id == 0)
        {
            temp = 0;
        }
        else if (id == 1)
        {
            temp = 3;
        }
        else if (id == 2)
        {
            temp = 2;
        }
        else if (id == 3)
        {
            temp = 1;
        }
        return temp;
    }
    #endregion
}
