/*
 * Runs the level flow as a frame-driven state machine: something outside this class must call
 * mAwake once and then mUpdate every frame. mUpdate runs the handler for mMainSceneState. Most
 * handlers take several frames, and they count their steps in the shared _subState. A handler
 * finishes by setting the state to another step or to Null. Null means the loop idles until other
 * code assigns a new state. mCurrentState is static and records the last phase reached, for
 * readers that have no instance.
 */
using UnityEngine;

/// <summary>
/// 管理一些关卡状态，暂停等
/// </summary>
public class GameMainLoop : ManageTemplate<GameMainLoop>
{
    public enum MainSceneState
    {
        Null,
        EnterGameScene,
        OpenGameWind,
        PlayAds,
        StartCD,
        RunGame,
        EndGame,
        Pause,
        UnPause
    }
    /// <summary>
    /// The step mUpdate runs each frame. Null and PlayAds match no case, so in those states nothing
    /// runs.
    /// </summary>
    public MainSceneState mMainSceneState;
    /// <summary>
    /// Written only when the RunGame or Pause handlers run, when EndGame finishes and when UnPause
    /// finishes, so it lags behind mMainSceneState.
    /// </summary>
    public static MainSceneState mCurrentState;
    // 判断游戏是否暂停
    bool _pause;
    public bool mPause
    {
        get { return _pause; }
    }
    /// <summary>
    /// Step counter inside the current multi-frame handler. Each handler resets it to 0 when it
    /// finishes, and the next handler counts from 0 again.
    /// </summary>
    int _subState;
    
    // 动画播放检测
    IAnimStateInfo _aniStateInfo;
    // 读档
    IPrefsManage _prefs;
    // 时间管理器
    ITime _itime;
    // 音乐管理器
    MusicManager _music;
    PanelOpenAudioManager _menuAudio;

    /// <summary>
    /// Must run before the first mUpdate, because every handler uses _music, _prefs, _itime or
    /// _aniStateInfo set here. The loop then starts at EnterGameScene.
    /// </summary>
    public void mAwake()
    {
        _pause = false;
        _subState = 0;
        _itime = new ITime();
        _prefs = ManageTemplate<IPrefsManage>.Instance;
        _music = ManageTemplate<MusicManager>.Instance;
        _menuAudio = ManageTemplate<PanelOpenAudioManager>.Instance;
        _aniStateInfo = new IAnimStateInfo();
        mMainSceneState = MainSceneState.EnterGameScene;
        mCurrentState = MainSceneState.Null;
    }

    public void mUpdate()
    {
        switch (mMainSceneState)
        {
            case MainSceneState.EnterGameScene: EnterGameScene(); break;
            case MainSceneState.OpenGameWind: OpenGameWind(); break;
            case MainSceneState.StartCD: StartCD(); break;
            // RunGame sets mMainSceneState to Null itself, so its body runs for one frame only.
            // mCurrentState keeps RunGame afterwards.
            case MainSceneState.RunGame: RunGame(); mCurrentState = MainSceneState.RunGame; break;
            case MainSceneState.EndGame: EndGame(); break;
            // Pause runs over several frames, and mCurrentState is set to Pause on each of them.
            case MainSceneState.Pause: Pause(); mCurrentState = MainSceneState.Pause; break;
            case MainSceneState.UnPause: UnPause(); break;
        }
    }

    /// <summary>
    /// Lasts one frame. It opens the game canvas, lowers the sound volume to 0.35 and passes on to
    /// OpenGameWind.
    /// </summary>
    void EnterGameScene()
    {
        UIGlobal.mGameCanvas.SetBool("IsOpen", true);
        mMainSceneState = MainSceneState.OpenGameWind;
        _music.SetSoundVolume(0.35f);
    }

    void OpenGameWind()
    {
        // 判断玩家有没有解锁全部道具，如果有这直接开始
        if (_prefs.mIsPermanent2X || _prefs.mIsAllPropsUnlocked)
        {
            if (_aniStateInfo.mIsAnimPlayEnd(UIGlobal.mGameCanvas, "Open", 0.5f))
            {
                mMainSceneState = MainSceneState.StartCD;
                ManageTemplate<ScoreManage>.Instance.mSetDouble(true);
                UIGlobal.mX2Icon.SetBool("IsOpen", true);
                return;
            }
        }

        // Ad path in two steps. In step 0 the loop waits for the canvas to open, then opens the ad
        // panel and plays its sound. In step 1 it waits for the panel Open animation to pass 0.45,
        // then lets the panel take input and idles at Null.
        if (_subState == 0 && _aniStateInfo.mIsAnimPlayEnd(UIGlobal.mGameCanvas, "Open", 0.5f))
        {
            UIGlobal.mPlayAdsPanel.SetBool("IsOpen", true);
            ControllerSingleton<AdsPanelManage>.Instance.GetComponent<SoundStartButton>().Play();
            _subState++;
        }
        else if (_subState == 1 && _aniStateInfo.mIsAnimPlayEnd(UIGlobal.mPlayAdsPanel, "Open", 0.45f))
        {
            UIGlobal.mPlayAdsPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            mMainSceneState = MainSceneState.Null;
            _subState = 0;
        }
    }

    void StartCD()
    {
        if (_subState == 0)
        {
            UIGlobal.mPlayAdsPanel.SetBool("IsOpen", false);
            UIGlobal.mPlayAdsPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _subState++;
            _music.SetSoundVolume(0);
        }
        if (_subState == 1)
        {
            if (!UIGlobal.mPlayAdsPanel.GetBool("IsOpen"))
            {
                UIGlobal.mCountdownBox.SetTrigger("IsOpen");
                _subState++;
            }
        }
        else if (_subState == 2)
        {
            // When the countdown Open animation passes 0.9, the snake is built, the scene UI is
            // set, game input is enabled and RunGame follows.
            if (_aniStateInfo.mIsAnimPlayEnd(UIGlobal.mCountdownBox, "Open", 0.9f))
            {
                ManageTemplate<SnakeInit>.Instance.mInitSnake();
                ControllerSingleton<SceneUIManage>.Instance.mIsPause();
                UIGlobal.mGameCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
                mMainSceneState = MainSceneState.RunGame;
                _subState = 0;
            }
        }
    }

    /// <summary>
    /// Lets the game canvas take input, releases the player and prop generator, and sets music
    /// track 1 looping at volume 1.
    /// </summary>
    void RunGame()
    {
        UIGlobal.mGameCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
        ManageTemplate<PlayerManage>.Instance.mPause = ManageTemplate<PropGenerator>.Instance.mPause = false;
        ManageTemplate<MusicManager>.Instance.SetMusic(1, true);
        mMainSceneState = MainSceneState.Null;
        _music.SetSoundVolume(1);
        _music.SetMusic(1, true);
    }

    void EndGame()
    {
        // Step 0 blocks game input and plays track 4 without looping. Step 1 then waits on the
        // timer.
        if (_subState == 0)
        {
            UIGlobal.mGameCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
            ManageTemplate<MusicManager>.Instance.SetMusic(4, false);
            _subState++;
        }
        else if (_subState == 1)
        {
            // _itime adds up frame time only while this step is polled and fires once the total
            // passes 3 seconds. It resets to 0 when it fires, so the next game's end also waits
            // the full 3 seconds.
            if (_itime.mDeltaTime(3))
            {
                UIGlobal.mScorePanel.SetTrigger("IsOpen");
                mMainSceneState = MainSceneState.Null;
                mCurrentState = MainSceneState.EndGame;
                _subState = 0;
                _menuAudio.OpenPanel(0.1f);
                ControllerSingleton<ScoreboardPanelManage>.Instance.GetComponent<SoundStartButton>().Play();
            }
        }
    }

    /// <summary>
    /// Step 0 freezes GameMain, the player and the prop generator, blocks game input and opens the
    /// option panel. The else branch does not check _subState, so on every later frame it waits for
    /// the panel Open animation, then lets the panel take input and idles at Null.
    /// </summary>
    public void Pause()
    {
        if (_subState == 0)
        {
            ControllerSingleton<GameMain>.Instance.mPause = true;
            UIGlobal.mGameCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
            ManageTemplate<PlayerManage>.Instance.mPause = ManageTemplate<PropGenerator>.Instance.mPause = true;
            UIGlobal.mOptionPanel.SetBool("IsOpen", true);
            _subState++;
        }
        else if (_aniStateInfo.mIsAnimPlayEnd(UIGlobal.mOptionPanel, "Open"))
        {
            UIGlobal.mOptionPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
            mMainSceneState = MainSceneState.Null;
            _subState = 0;
        }
    }

    /// <summary>
    /// Reverses Pause in three steps. It closes the option panel, waits for Close to pass 0.6, runs
    /// the countdown, and once Open passes 0.9 it releases input and pausing. GameMain.mPause is
    /// cleared last.
    /// </summary>
    public void UnPause()
    {
        if (_subState == 0)
        {
            UIGlobal.mOptionPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
            UIGlobal.mOptionPanel.SetBool("IsOpen", false);
            _subState++;
        }
        else if (_subState == 1 && _aniStateInfo.mIsAnimPlayEnd(UIGlobal.mOptionPanel, "Close", 0.6f))
        {
            UIGlobal.mCountdownBox.SetTrigger("IsOpen");
            _subState++;
        }
        else if (_subState == 2 && _aniStateInfo.mIsAnimPlayEnd(UIGlobal.mCountdownBox, "Open", 0.9f))
        {
            UIGlobal.mGameCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            ManageTemplate<PlayerManage>.Instance.mPause = ManageTemplate<PropGenerator>.Instance.mPause = false;
            mMainSceneState = MainSceneState.Null;
            mCurrentState = MainSceneState.RunGame;
            _subState = 0;
            ControllerSingleton<GameMain>.Instance.mPause = false;
        }
    }
}
