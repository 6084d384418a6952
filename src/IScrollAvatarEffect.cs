/*
 * Reacts to the hero scroll while it is moving. On each mUpdate it works out which grid slot the
 * scroll position is on, and when that slot changes it swaps the Start/End animations, the name
 * text and the price/play image, and plays a sound. It also scales each head by its distance from
 * screen centre through the panel's scale curve. mAwake must run after IScrollInit.mAwake, because
 * the initial scaling reads the avatar elements that IScrollInit builds.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色滚动效果
/// </summary>
public class IScrollAvatarEffect : ManageTemplate<IScrollAvatarEffect>
{
    public int mCurrent
    {
        get { return _currentID; }
    }

    public int mLastID
    {
        get { return _lastID; }
    }

    // Unity3D Callbacks
    /// <summary>
    /// 更新脚本内的初始化设置
    /// </summary>
    public void mAwake()
    {
        _isi = ManageTemplate<IScrollInit>.Instance;
        _isa = ControllerSingleton<IScrollAvatarManage>.Instance;
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _currentID = _prefs.mCurrentHero;
        InitScaleAvatar();
    }

    public void mUpdate()
    {
        // mIsScrolling is true from pointer down until the snap finishes, so the effects only
        // update during that span.
        if (!_isa.mIsScrolling) return;
        ShowWithCurrentID();
        ScaleAvatarImage();
    }

    // Class Methods
    private void ScaleAvatarImage()
    {
        //计算角色头像缩放比例 -> SetScaleForAvatar()
        foreach (Transform rt in _isi.mAvatarElement)
        {
            // Heads more than 20 units to either side keep their last scale; inside that range, x
            // = 13.5 reads the curve at 13.5 / 27 = 0.5.
            if (rt.position.x > 20.0f || rt.position.x < -20.0f) continue;
            float scale = ControllerSingleton<AvatarPanelManage>.Instance.mScaleCurve.Evaluate(Mathf.Abs(rt.position.x) / _viewWidth);
            rt.parent.localScale = new Vector3(scale, scale, scale);
        }
    }

    private void ShowWithCurrentID()
    {
        if (this.GetCurrentID_Frame())
        {
            //根据角色选中时切换价格显示[已购买则显示开始按钮，否则显示价格图片
            ManageTemplate<AvatarPurchasing>.Instance.SetImageSwitch(_currentID);
            _isi.mAvatarElement[_currentID].GetComponent<Animator>().SetTrigger("Start");
            _isi.mAvatarElement[_lastID].GetComponent<Animator>().SetTrigger("End");
            _isi.mAvatarName.text = _isi.mAvatarNameArray[_currentID];
            ControllerSingleton<IScrollAvatarManage>.Instance.GetComponent<SoundSimple>().Play();
        }
    }

    public bool GetCurrentID_Frame()
    {
        // Grid index comes from the scroll position, not from PlayerGlobal.mRoleID, which
        // GetNextPosition sets; a drag past either end counts as the first or last slot.
        _tempCurrentID = Mathf.Clamp((int)_isa.mGetCurrentGridID(_isa.mSr.horizontalNormalizedPosition), 0, 31);
        if (_currentID != _tempCurrentID)
        {
            // The previous slot is kept so ShowWithCurrentID can send it the End trigger.
            _lastID = _currentID;
            _currentID = _tempCurrentID;
            return true;
        }
        return false;
    }

    private void InitScaleAvatar()
    {
        // Sets seven scales centred on the saved hero. With hero 1, the loop starts at -2, skips
        // indices -2 and -1, and gives heroes 0 to 4 the last five values.
        int count = _prefs.mCurrentHero - 3;
        for (int i = 0; i < 7; i++)
        {
            if (count >= 0 && count < BaseDatas.mMaximumAvatar)
            {
                _isi.mAvatarElement[count].parent.localScale = new Vector3(_initScaleValue[i], _initScaleValue[i], _initScaleValue[i]);
            }
            count++;
        }
    }

    // Class Members
    private float[]			_initScaleValue = new float[] { 0.1729606f, 0.3017392f, 0.6090331f, 1.0f, 0.6090331f, 0.3017392f, 0.1729606f };
    private IScrollInit		_isi;
    private IScrollAvatarManage _isa;
    private IPrefsManage 	_prefs;
    private const float		_viewWidth = 27.0f;
    private int 		_currentID;
    private int 		_lastID;
    private int 		_tempCurrentID;
    private float 		_currentPos;
}
