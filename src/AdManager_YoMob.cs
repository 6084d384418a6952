/*
 * Shows a rewarded video ad through TGSDK and exposes the outcome as a state that callers poll.
 * Awake picks an app and scene ID pair by system language, and Start initialises the SDK with that
 * app ID and preloads an ad. mShowRewardedAd either shows the ad or reports Failed at once.
 * Callbacks registered on each show turn the SDK's reward and close events into the final state,
 * so callers read mPlayADState after calling mShowRewardedAd and wait for it to leave Null.
 */
using Together;
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class AdManager_YoMob : ControllerSingleton<AdManager_YoMob>
{
    public enum PlayAdsState
    {
        Null,
        LoadFaild,
        Finished,
        Skipped,
        Failed
    }

    public PlayAdsState mPlayADState
    {
        //广告状态
        get
        {
            return _playAdsState;
        }
        set
        {
            _playAdsState = value;
        }
    }

    public bool _isShowLog;
    PlayAdsState _playAdsState;//广告状态
    string _appID;
    string _sceneID;
    bool _isFinished;
    MusicManager _music;

    /// <summary>
    /// Awake runs before Start, so both IDs are set before TGSDK.Initialize reads _appID.
    /// </summary>
    void Awake()
    {
        if( Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified )
        {
            _appID = "YOUR_TGSDK_APP_ID_CN";
            _sceneID = "YOUR_TGSDK_SCENE_ID_CN";
        }
        else
        {
            _appID = "YOUR_TGSDK_APP_ID";
            _sceneID = "YOUR_TGSDK_SCENE_ID";
        }
    }

    void Start()
    {
        _music = MusicManager.Instance;

        TGSDK.Initialize( _appID );
        TGSDK.PreloadAd();
    }

    public void mShowRewardedAd()
    {
        // Reset on every show so an outcome from an earlier ad cannot carry over into this one.
        _playAdsState = PlayAdsState.Null;
        _isFinished = false;

        if (TGSDK.CouldShowAd( _sceneID ))
        {
            TGSDK.ShowAd( _sceneID );

            _playAdsState = PlayAdsState.Null;

            AdPlayCallback();

            _music.Pause( true );
        }
        else
        {
            _playAdsState = PlayAdsState.Failed;
            _music.Pause( false );
        }
    }

    void AdPlayCallback()
    {
        _music.Pause( false );

        TGSDK.AdShowFailedCallback = (error) => {
            _playAdsState = PlayAdsState.Failed;
        };
        TGSDK.AdCloseCallback = (ret) => {

            _music.Pause( false );
            // _isFinished is true only if the reward-success callback fired before the ad closed;
            // closing without it counts as Failed.
            if( _isFinished )
            {
                _playAdsState = PlayAdsState.Finished;//广告成功观看
            }
            else
            {
                _playAdsState = PlayAdsState.Failed;
            }

        }; 
        TGSDK.AdRewardSuccessCallback = (ret) => {
            _isFinished = true;
        }; 
        TGSDK.AdRewardFailedCallback = (ret) => {
            _isFinished = false;
        };
    }

    void Log( string str )
    {
        if (_isShowLog)
            Debug.Log( str );
    }
}
