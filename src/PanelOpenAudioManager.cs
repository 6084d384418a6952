using UnityEngine;

/// <summary>
/// 菜单音效: 按钮按下, 面板打开; 音源跨场景保留
/// </summary>
public class PanelOpenAudioManager : ManageTemplate<PanelOpenAudioManager>
{
    GameObject _ob;
    CALNELIA.Audio.mAudio _button;
    AudioSource _panel;

    void Init()
    {
        // Creates the object and both sources on first use, or again if the object was destroyed.
        if (_ob != null) return;
        _ob = new GameObject("__PanelOpenAudio__");
        Object.DontDestroyOnLoad(_ob);
        CALNELIA.Audio.AudioDatas data = ManageTemplate<CALNELIA.Audio.AudioDatas>.Instance;
        _button = new CALNELIA.Audio.mAudio(_ob, false, data.ButtonDown);
        _panel = _ob.AddComponent<AudioSource>();
        _panel.clip = data.OpenPanel;
    }

    public void ButtonDown()
    {
        Init();
        _button.Play();
    }

    public void OpenPanel(float delay = 0)
    {
        Init();
        // PlayDelayed takes the delay in seconds.
        if (AudioGlobal.IsPlaySound) _panel.PlayDelayed(delay);
    }
}
