/*
 * Drives the options panel. Awake loads the music and sound flags from prefs and writes their
 * labels, using localized text when mCurrentLanguage is CN or CNT and on/off otherwise. The toggle
 * buttons flip a local flag, rewrite its label and pass the change on: music goes to
 * MusicManager.SoundSwitch and sound to AudioGlobal.IsPlaySound. This class writes neither flag
 * back to _prefs itself. The other buttons open panels or change GameMainLoop's main scene state,
 * and each plays the shared button sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class OptionPanelManage : PanelBehaviour
{

    [SerializeField]
    public Animator _ani_GuidePanel, _ani_CreditsPanel, _loadingPanel,    _Failedpanel;
    [SerializeField]
    public GameObject _restoreButton;
    [SerializeField]
    public Text mMusicText, mSoundText;

    private bool _musicIsOn, _soundIsOn;

    IPrefsManage _prefs;
    PanelOpenAudioManager _menuAudio;
    /// <summary>
    /// The setter changes only the flag, not the label text, so the label can disagree with the
    /// flag until a toggle button rewrites it.
    /// </summary>
    public bool mMusicIsOn
    {
        get { return _musicIsOn; }
        set { _musicIsOn = value; }
    }
    public bool mSoundIsOn
    {
        get { return _soundIsOn; }
        set { _soundIsOn = value; }
    }





    void Awake()
    {
        // The restore button is optional in the Inspector and is hidden at start whenever one is
        // assigned.
        if (_restoreButton != null)
        {
            _restoreButton.SetActive(false);
        }
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _menuAudio = PanelOpenAudioManager.Instance;
        // The labels below are built from these loaded values, so they must be read first.
        _musicIsOn = _prefs.mIsMusic;
        _soundIsOn = _prefs.mIsSound;

        if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
        {
            print(ManageTemplate<BaseDatas>.Instance.mCurrentLanguage);
            if (_musicIsOn)
            {
                mMusicText.text = "开";
            }
            else
            {
                mMusicText.text = "关";
            }
            if (_soundIsOn)
            {
                mSoundText.text = "开";
            }
            else
            {
                mSoundText.text = "关";
            }
        }
        else
        {
            if (_musicIsOn)
            {
                mMusicText.text = "on";
            }
            else
            {
                mMusicText.text = "off";
            }
            if (_soundIsOn)
            {
                mSoundText.text = "on";
            }
            else
            {
                mSoundText.text = "off";
            }
        }
    }


    public void Btn_Back()
    {
        // Setting the scene state to UnPause is what resumes play from this panel.
        GameMainLoop.Instance.mMainSceneState = GameMainLoop.MainSceneState.UnPause;
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel(0.1f);
    }
    public void Btn_Back_Close(Animator ani)
    {
        // Closes the given panel through the base class, then plays the same sounds as Btn_Back.
        base.Btn_Close(ani);
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel(0.1f);
    }
    public void Btn_Music()
    {
        // The language check is repeated on each toggle, so a label always follows the current
        // language, not the one at Awake.
        if (_musicIsOn)
        {
            _musicIsOn = false;
            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
            {
                mMusicText.text = "关";
            }
            else
            {
                mMusicText.text = "off";
            }
            MusicManager.Instance.SoundSwitch(true);
        }
        else
        {
            _musicIsOn = true;
            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
            {
                mMusicText.text = "开";
            }
            else
            {
                mMusicText.text = "on";
            }
            MusicManager.Instance.SoundSwitch(false);
        }
        _menuAudio.ButtonDown();
    }
    public void Btn_Sound()
    {
        if (_soundIsOn)
        {
            _soundIsOn = false;
            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
            {
                mSoundText.text = "关";
            }
            else
            {
                mSoundText.text = "off";
            }
            AudioGlobal.IsPlaySound = false;
        }
        else
        {
            _soundIsOn = true;
            if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
            {
                mSoundText.text = "开";
            }
            else
            {
                mSoundText.text = "on";
            }
            AudioGlobal.IsPlaySound = true;
        }
        _menuAudio.ButtonDown();
    }
    public void Btn_Instructions()
    {
        _ani_GuidePanel.SetBool("IsOpen", true);
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel(0.1f);
    }
    public void Btn_Exit()
    {
        UIGlobal.mExitBox.SetBool("IsOpen", true);
        // The scene state is set to Null while the exit box is open.
        GameMainLoop.Instance.mMainSceneState = GameMainLoop.MainSceneState.Null;
        _menuAudio.ButtonDown();
    }
    public void Btn_Credits()
    {
        _ani_CreditsPanel.SetTrigger("start");
        _menuAudio.ButtonDown();
    }
    /// <summary>
    /// 恢复购买按钮
    /// </summary>
    public void Btn_RestPurchase()
    {


        
    }
    /// <summary>
    /// 改变控制器方式
    /// </summary>
    public void Btn_ChangeCtrlerMod()
    {
        CtrlModePanel.Instance.OpenPanel();
    }
}
