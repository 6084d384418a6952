/*
 * Drives the login menu. Start sets up globals and loads scene 2 in the background with activation
 * held back. LoadScene shows a percentage until the scene is ready, then fires the start-button
 * animation. Btn_PlayGame lets the loaded scene activate; the other buttons load the shop or
 * avatar scene directly or open panels, with menu sounds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoginPanelManage : PanelBehaviour
{
    public Animator _ani_GuidePanel,_ani_BonusPanel;
    
    public Text txtLoad;

    private PanelOpenAudioManager _menuAudio;

    private AsyncOperation ao;

    private SoundStartButton _audio;

    private void Start()
    {
        PlayerGlobal.Init();
        PropGlobal.Init();

        _menuAudio = ManageTemplate<PanelOpenAudioManager>.Instance;

        ao = SceneManager.LoadSceneAsync(2);
        ao.allowSceneActivation = false;

        StartCoroutine(LoadScene());

        _audio = GameObject.Find("__LoginScriptManagerment__").GetComponent<SoundStartButton>();
    }

    private IEnumerator LoadScene()
    {
        while (true)
        {
            // With activation held back, Unity's progress stops at 0.9, so that value means ready.
            if (ao.progress >= 0.9f)
            {
                txtLoad.text = string.Empty;
                gameObject.GetComponent<Animator>().SetTrigger("ButtonStart");

                yield break;
            }

            // Progress is rescaled so 0.9 reads as 100%; a progress of 0.45 shows "Loading...50%".
            txtLoad.text = "Loading..." + ((int)(ao.progress / 0.9f * 100)).ToString() + "%";

            yield return null;
        }
    }

    public void Event_BtnAudio()
    {
        _audio.Play();
    }

    public void Event_StartWind()
    {
        // The guide panel opens only when no login has been counted yet.
        if (ManageTemplate<IPrefsManage>.Instance.mLoginNum <= 0)
        {
            _ani_GuidePanel.SetBool("IsOpen", true);
            ManageTemplate<IPrefsManage>.Instance.SetLoginCounter();
        }
    }

    /// <summary>
    /// //普通模式开始
    /// </summary>
    public void Btn_PlayGame()
    {
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();

        // Before the scene is ready, a press only plays sounds and counts a login; the scene does
        // not switch.
        if (ao.progress >= 0.9f)
        {
            ao.allowSceneActivation = true;
        }

        ManageTemplate<IPrefsManage>.Instance.SetLoginCounter();
    }

    public void Btn_shopCart()
    {
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();
        SceneManager.LoadScene(4);
    }

    public void Btn_avatar()
    {
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();
        SceneManager.LoadScene(3);
    }

    public void Btn_option(Animator ani)
    {
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();
        Btn_Open(ani);
    }

    public void Btn_bonus()
    {
        _ani_BonusPanel.SetTrigger("start");
        _menuAudio.ButtonDown();
        _menuAudio.OpenPanel();
    }
}
