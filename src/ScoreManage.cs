/*
 * Holds the in-game score, best score, gold and HP display. mAwake must run first: it loads best
 * and gold from prefs and finds the UI by fixed hierarchy paths. If any path is missing, it
 * throws. It also sets the gold multiplier. Once all props are unlocked, the gold text is replaced
 * by a fixed banner, the multiplier is 2, and mSetGoldUI stops counting gold. Otherwise gold is
 * multiplied and saved to prefs on every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManage : ManageTemplate<ScoreManage>
{
    #region Fields
    /// <summary>
    /// Gold multiplier: 1 normally, 2 when doubled.
    /// </summary>
    int _isDouble;
    int _score, _best, _gold;
    float _hp;
    bool _isAddorSub;
    Text _txtScore, _txtBest, _txtGold;
    Image _imgHP;
    Effect_Jump _jump;
    Effect_ChangeColor _changeColor;
    IPrefsManage _prefs;
    #endregion

    #region Props
    public int mIsDouble { get { return _isDouble; } }
    public int mGetScore { get { return _score; } }
    public int mGetBest { get { return _best; } }
    public int mGetGold { get { return _gold; } }
    public float mHP { get { return _hp; } }
    public bool mIsAddorSub
    {
        get { return _isAddorSub; }
        set { _isAddorSub = value; }
    }
    #endregion
    #region Methods
    public void mAwake()
    {
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _hp = 1f;
        _score = 0;
        _best = ManageTemplate<IPrefsManage>.Instance.mBest;
        _gold = ManageTemplate<IPrefsManage>.Instance.mGold;
        _txtScore = GameObject.Find("GameCanvas/SceneUI/Score").GetComponent<Text>();
        _txtBest = GameObject.Find("GameCanvas/SceneUI/Best").GetComponent<Text>();
        _txtGold = GameObject.Find("GameCanvas/SceneUI/Money").GetComponent<Text>();
        _imgHP = GameObject.Find("GameCanvas/SceneUI/HPgroup/HP").GetComponent<Image>();
        _txtScore.text = IMathf.ThousandSeparator(_score);
        if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
            _txtBest.text = "最高分:" + IMathf.ThousandSeparator(_best);
        else
            _txtBest.text = "BEST:" + IMathf.ThousandSeparator(_best);

        // mAwake picks the multiplier from mIsAllPropsUnlocked, not mIsPermanent2X. Only
        // mSetDouble checks the permanent flag.
        if (_prefs.mIsAllPropsUnlocked)
        {
             _isDouble = 2;
             if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
             {
                 _txtGold.font = ControllerSingleton<GameMain>.Instance.mFont;
                 _txtGold.text = "[富豪只求高分!]";
                 _txtGold.fontSize = 50;
             }
            else
             {
             _txtGold.text = ">> PLUTE <<";
            _txtGold.fontSize = 20;
             }
        }
        else
        {
            _isDouble = 1;
            _txtGold.text = IMathf.ThousandSeparator(_gold);
        }
        _jump = _imgHP.GetComponent<Effect_Jump>(); _changeColor = _imgHP.GetComponent<Effect_ChangeColor>();
    }
    public void mSetDouble(bool isDouble)
    {
        // A permanent doubling overrides the argument, so isDouble false still leaves 2.
        if (_prefs.mIsPermanent2X)
        {
            _isDouble = 2;
        }
        else
        {
            if (isDouble)
            {
                _isDouble = 2;
            }
            else
            {
                _isDouble = 1;
            }
        }
    }
    public void mSetHPUI(float hp)
    {
        // fillAmount uses the 0 to 1 range, and _hp starts at 1 for a full bar.
        _imgHP.fillAmount = hp;
        _jump.mDo();
        // mIsAddorSub must be set before this call: true flashes green, false flashes red and
        // shows the HP mask.
        if (_isAddorSub)
        {
            _changeColor.mDo(new Color(0.4f, 0.8f, 0.4f));
        }
        else
        {
            _changeColor.mDo(new Color(1f, 0f, 0f));
           ManageTemplate<HPMaskPanelManage>.Instance.ShowHPMask();
        }

    }
    public void mSetScoreUI(int added)
    {
        _score += added;
        _txtScore.text = IMathf.ThousandSeparator(_score);
    }
    public void mSetGoldUI(int added)
    {
        if (_prefs.mIsAllPropsUnlocked) return;
        // Example: added 5 with a multiplier of 2 adds 10. The total is saved to prefs at once, so
        // it persists even if the round is not finished.
        _gold += added * _isDouble;
        _txtGold.text = IMathf.ThousandSeparator(_gold);
        IPrefsManage.Instance.mGold = _gold;
    }
    public void mSetBest()
    {
        // Compares with the stored best, not the cached _best. Only a higher score updates prefs
        // and the label.
        if (_score > ManageTemplate<IPrefsManage>.Instance.mBest)
        {
            ManageTemplate<IPrefsManage>.Instance.mBest = _score;
            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
                _txtBest.text = "最高分:" + IMathf.ThousandSeparator(_score);
            else
                _txtBest.text = "BEST:" + IMathf.ThousandSeparator(_score);
        }
    }
    #endregion
}
