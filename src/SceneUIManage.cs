/*
 * Gates the pause button. mPause is set true at Start, so Btn_Pause does nothing until mIsPause
 * has been called and one second has passed. After that, each press sets GameMainLoop's state to
 * Pause.
 */
using UnityEngine;
using System.Collections;

public class SceneUIManage : ControllerSingleton<SceneUIManage>
{
    #region Fields
    [HideInInspector]
    public bool mPause;
    PanelOpenAudioManager _menuAudio;
    #endregion
    #region Unity_Methods
    void Start()
    {
        mPause = true;
        _menuAudio = PanelOpenAudioManager.Instance;
    }
    #endregion
    #region Methods
    public void Btn_Pause()
    {
        if (!mPause)
        {
            GameMainLoop.Instance.mMainSceneState = GameMainLoop.MainSceneState.Pause;
            _menuAudio.ButtonDown();
        }
    }
    public void mIsPause() { StartCoroutine(Timer()); }
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1f);
        mPause = false;
    }
    #endregion
}
