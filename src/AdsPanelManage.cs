/*
 * Drives the double-reward ad panel. Btn_PlayAds starts a rewarded ad and shows the loading panel,
 * and from then on Update polls the ad manager's state each frame and acts on any non-Null result.
 * A Finished result hides the ad panel and plays the double-gold box, then moves the main loop to
 * StartCD once the box's Open animation is 90% through. Any other result writes a Chinese or
 * English message into the ads-failed box and opens it. Each handled result sets the ad state back
 * to Null so it is acted on once, and Btn_PlayGame skips the ad and goes straight to StartCD.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 双倍奖励广告面板管理
/// </summary>
public class AdsPanelManage : ControllerSingleton<AdsPanelManage>
{
    // Unity3D Callbacks
    void Awake()
    {
        // Update stays idle until Btn_PlayAds clears this flag.
        _isPause = true;
        _subState = 0;
        _aniStateInfo = new IAnimStateInfo();
        _menuAudio = ManageTemplate<PanelOpenAudioManager>.Instance;
    }

    void Update()
    {
        if (_isPause) return;
        // Null means no ad result is waiting, so nothing else runs this frame.
        if (ControllerSingleton<AdManager_YoMob>.Instance.mPlayADState == AdManager_YoMob.PlayAdsState.Null) return;

        #region 广告播放状态机
        if (ControllerSingleton<AdManager_YoMob>.Instance.mPlayADState == AdManager_YoMob.PlayAdsState.Finished)
        {
            UIGlobal.mLoadingPanel.SetBool("IsOpen", false);
            // _subState 0 runs the one-time opening of the reward box; the increment stops the
            // trigger and sound from repeating on later frames.
            if (_subState == 0)
            {
                UIGlobal.mPlayAdsPanel.SetBool("IsOpen", false);
                UIGlobal.mDoubleGoldsBox.SetTrigger("IsOpen");
                UIGlobal.mDoubleGoldsBox.gameObject.GetComponent<SoundSimple>().Play();
                _subState++;
            }

            // Stage 1 waits across frames until the box's Open animation reaches 0.9 of its
            // length, then hands control to StartCD and resets both the ad state and the stage.
            if (_subState == 1 && _aniStateInfo.mIsAnimPlayEnd(UIGlobal.mDoubleGoldsBox, "Open", 0.9f))
            {
                ManageTemplate<GameMainLoop>.Instance.mMainSceneState = GameMainLoop.MainSceneState.StartCD;
                ControllerSingleton<AdManager_YoMob>.Instance.mPlayADState = AdManager_YoMob.PlayAdsState.Null;
                _subState = 0;
            }
        }
        else
        {
            UIGlobal.mLoadingPanel.SetBool("IsOpen", false);
            // Failed, Skipped and every other non-Null, non-Finished state share this branch; only
            // the message differs, and its language depends on whether the current language is CN
            // or CNT.
            string tip = string.Empty;
            if (ControllerSingleton<AdManager_YoMob>.Instance.mPlayADState == AdManager_YoMob.PlayAdsState.Failed)
            {
                if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
                {
                    tip = "视 频 播 放 失 败 ...";
                }
                else
                {
                    tip = "Video Playback Failure!";
                }
                UIGlobal.mAdsFailedBox.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = tip;
            }
            else if (ControllerSingleton<AdManager_YoMob>.Instance.mPlayADState == AdManager_YoMob.PlayAdsState.Skipped)
            {
                if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
                {
                    tip = "跳 过 广 告 没 有 奖 励 哦 ~";
                }
                else
                {
                    tip = "Skip The Vidio Without Reward";
                }
                UIGlobal.mAdsFailedBox.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = tip;
            }
            else
            {
                if (ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CN || ManageTemplate<BaseDatas>.Instance.mCurrentLanguage == BaseDatas.LANGUAGE.CNT)
                {
                    tip = "视 频 读 取 失 败 ...";
                }
                else
                {
                    tip = "Failed To Load The Video!";
                }
                UIGlobal.mAdsFailedBox.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = tip;
            }

            // Raycasts are enabled so the box's OK button can be pressed; AdsFailedBoxManage turns
            // them off again.
            UIGlobal.mAdsFailedBox.SetBool("IsOpen", true);

            UIGlobal.mAdsFailedBox.GetComponent<CanvasGroup>().blocksRaycasts = true;

            ControllerSingleton<AdManager_YoMob>.Instance.mPlayADState = AdManager_YoMob.PlayAdsState.Null;
        }
        #endregion
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    public void Btn_PlayAds()
    {
        _isPause = false;
        ControllerSingleton<AdManager_YoMob>.Instance.mShowRewardedAd();
        UIGlobal.mLoadingPanel.SetBool("IsOpen", true);
        _menuAudio.ButtonDown();
    }

    // Class Methods
    /// <summary>
    /// 播放游戏
    /// </summary>
    public void Btn_PlayGame()
    {
        ManageTemplate<GameMainLoop>.Instance.mMainSceneState = GameMainLoop.MainSceneState.StartCD;
        _menuAudio.ButtonDown();
    }

    // Class Members
    private bool _isPause;
    private int _subState;
    private IAnimStateInfo _aniStateInfo;
    private PanelOpenAudioManager _menuAudio;
}
