/*
 * Builds the hero and prop grids when mAwake runs. It finds the scroll panels and the name label
 * by fixed hierarchy paths, copies the name and price arrays from BaseDatas and reads the hero
 * purchase flags. It then styles each hero head and each prop slot as owned or locked. It also
 * resets PlayerGlobal.mRoleID to the saved hero, and it fills mAvatarElement, which
 * AvatarPurchasing and IScrollAvatarEffect read later, so it has to run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scroll初始化
/// </summary>
public class IScrollInit : ManageTemplate<IScrollInit>
{
    public Transform[] mAvatarElement
    {
        get
        {
            return _avatarElement;
        }

        set
        {
            _avatarElement = value;
        }
    }

    // Public Properties
    public int[] mPropPriceArray
    {
        get { return _propPriceArray; }
    }

    public string[] mAvatarNameArray
    {
        get { return _avatarNameArray; }
    }

    public string[] mPropNameArray
    {
        get { return _propNameArray; }
    }

    // Public Members
    /// <summary>
    /// 脚本初始化
    /// </summary>
    public void mAwake()
    {
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _bd = ManageTemplate<BaseDatas>.Instance;
        PlayerGlobal.mRoleID = _prefs.mCurrentHero;
        _srAvatar = GameObject.Find("MenuAvatarCanvas/AvatarPanel/PanelScroll/ScrollRect").transform;
        _srProp = GameObject.Find("MenuAvatarCanvas/AvatarPanel/PropScroll/PropGridLayout").transform;
        mAvatarName = GameObject.Find("MenuAvatarCanvas/AvatarPanel/HeadBG/AvatarName").GetComponent<Text>();
        _avatarLockColor = new Color(0.933f, 0.757f, 0.376f);
        _propLockColor = new Color[] {
            new Color(1.0f, 0.459f, 0.31f, 0.588f),
            new Color(1.0f, 0.280f, 0.349f, 0.588f),
            new Color(0.808f, 0.196f, 0.588f, 0.588f),
            new Color(0.553f, 0.247f, 0.824f, 0.588f)
        };
        // The arrays are sized from BaseDatas counts, and each index is fetched with GetChild, so
        // the hierarchy must hold at least that many children.
        _avatarElement = new Transform[BaseDatas.mMaximumAvatar];
        _propElement = new Transform[BaseDatas.mMaximumProp];
        _avatarNameArray = _bd.mAvatarNameArray;
        _propNameArray = _bd.mPropNameArray;
        _propPriceArray = _bd.mPropPriceArray;
        // One flag per hero, indexed by hero number in InitAvatar.
        _rolePurchase = _prefs.mGetHeroAllPurchaseData(); //获取全部角色内容
        InitAvatar();
        InitProps();
    }

    // Class Methods
    private void InitAvatar()
    {
        for (int i = 0; i < BaseDatas.mMaximumAvatar; i++)
        {
            // Each head image is the first child of the scroll's i-th child; IScrollAvatarEffect
            // scales that child's parent.
            _avatarElement[i] = _srAvatar.GetChild(i).GetChild(0);  //向脚本中 传值，头像数组

            //角色头像
            _avatarElement[i].GetComponent<Image>().sprite = PlayerGlobal.spriteHeads[i];

            //头像名字切换
            mAvatarName.text = _avatarNameArray[_prefs.mCurrentHero];
            
            // Owned heads show plain white; locked ones get the panel's shared material and the
            // lock colour, which mPurchaseFinished later removes.
            if (_rolePurchase[i])
            {
                _avatarElement[i].GetComponent<Image>().material = null;
                _avatarElement[i].GetComponent<Image>().color = Color.white;
            }
            else
            {
                _avatarElement[i].GetComponent<Image>().material = ControllerSingleton<AvatarPanelManage>.Instance.mMaterial;
                _avatarElement[i].GetComponent<Image>().color = _avatarLockColor;
            }
        }
        // Only the saved hero starts with its Start animation, matching the slot
        // IScrollAvatarManage scrolls to.
        _avatarElement[_prefs.mCurrentHero].GetComponent<Animator>().SetTrigger("Start");
    }

    private void InitProps()
    {
        // Props whose index is below the unlock count are unlocked; with a limit of 3, props 0 to
        // 2 show their names and the rest show prices.
        int limit = _prefs.mPropUnlockData;
        for (int i = 0; i < BaseDatas.mMaximumProp; i++)
        {
            // In each prop slot, child 0 is the icon image, child 1 holds the price text in its
            // first child, and child 2 is the name text.
            _propElement[i] = _srProp.GetChild(i);
            _propElement[i].GetChild(1).GetChild(0).GetComponent<Text>().text = IMathf.ThousandSeparator(_propPriceArray[i]);
            _propElement[i].GetChild(2).GetComponent<Text>().text = _propNameArray[i];
            if (i < limit)
            {
                _propElement[i].GetChild(1).gameObject.SetActive(false);
                _propElement[i].GetChild(2).gameObject.SetActive(true);
                _propElement[i].GetChild(0).GetComponent<Image>().color = Color.white;
                _propElement[i].GetChild(0).GetComponent<Image>().material = null;
            }
            else
            {
                _propElement[i].GetChild(1).gameObject.SetActive(true);
                _propElement[i].GetChild(2).gameObject.SetActive(false);
                _propElement[i].GetChild(0).GetComponent<Image>().color = _propLockColor[_colorNum];
                _propElement[i].GetChild(0).GetComponent<Image>().material = ControllerSingleton<AvatarPanelManage>.Instance.mMaterial;
            }
            // Lock colours cycle through the four entries by slot, so slot 5 uses colour 1 on a
            // first call; the counter advances for unlocked slots too.
            if (_colorNum >= 3)
            {
                _colorNum = 0;
            }
            else
            {
                _colorNum++;
            }
        }
    }

    // Class Members
    /// <summary>
    /// 钥匙购买状态标记，标记未解锁颜色
    /// </summary>
    private Color _avatarLockColor;
    private Color[] _propLockColor;
    private Transform _srAvatar;
    private Transform _srProp;

    [HideInInspector]
    public Text mAvatarName;

    private Transform[] _avatarElement;
    private Transform[] _propElement;
    private int[] _propPriceArray;
    private string[] _avatarNameArray;
    private string[] _propNameArray;
    private IPrefsManage _prefs;
    private BaseDatas _bd;
    private bool[] _rolePurchase;
    private int _colorNum;
}
