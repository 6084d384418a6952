/*
 * Plays rounds in the game scene: the ad offer before a round, the countdown, steering in each
 * control mode, damage and healing, the end of a round with its saving and gifts, and pausing.
 * ToTheAdOffer and Play.StartRound bring the menu to the offer or past it, Die ends a round
 * through hits, and Heading reads the head's direction from its rotation. The checks read
 * GameMainLoop's state both from the instance field and from the static mCurrentState.
 */
using System.Collections.Generic;
using CALNELIA.Common;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests
{
    static IPrefsManage Prefs => ManageTemplate<IPrefsManage>.Instance;
    static GameMainLoop Loop => ManageTemplate<GameMainLoop>.Instance;
    static List<Transform> Snake => ManageTemplate<PlayerManage>.Instance.mSnakeList;

    static void ToTheAdOffer()
    {
        Play.Run("frames 15", "call MenuCanvas/LoginPanel Btn_PlayGame", "frames 63");
    }

    /// <summary>Damage until HP is gone, with the invulnerable time between hits.</summary>
    static void Die()
    {
        // Each hit takes 0.25, so four hits take HP from 1 to 0. The 30 frames between hits let
        // each one count.
        for (int i = 0; i < 4; i++) { ControllerSingleton<PlayerHeadCollider>.Instance.mHit(); Play.Frames(30); }
    }

    [Fact]
    public void ARoundOpensOffersTheAdCountsDownRunsEndsAndShowsTheScorePanel()
    {
        Play.Start();
        Play.Run("frames 15", "call MenuCanvas/LoginPanel Btn_PlayGame", "frames 30");
        Assert.Equal("Open", Play.State("GameCanvas"));
        Assert.Equal("Open", Play.State("MenuGameCanvas/PlayAdsPanel"));
        Play.Frames(33);
        // 63 frames after Play, the round is still waiting on the offer, with no state and no
        // snake.
        Assert.Equal(GameMainLoop.MainSceneState.Null, Loop.mMainSceneState);
        Assert.Empty(Snake);

        Play.Run("call MenuGameCanvas/PlayAdsPanel Btn_PlayGame", "frames 2");
        Assert.Equal("Close", Play.State("MenuGameCanvas/PlayAdsPanel"));
        Assert.Equal("Open", Play.State("MenuGameCanvas/CountdownBox"));
        Play.Frames(48);
        // 48 frames after declining the offer, the countdown is over: four segments, RunGame, and
        // the generator running.
        Assert.Equal(4, Snake.Count);
        Assert.Equal(GameMainLoop.MainSceneState.RunGame, GameMainLoop.mCurrentState);
        Assert.False(ManageTemplate<PropGenerator>.Instance.mPause);

        Die();
        Assert.Equal(GameMainLoop.MainSceneState.EndGame, Loop.mMainSceneState);
        Assert.True(ManageTemplate<PlayerManage>.Instance.mPause);
        Assert.Equal("die", Play.State("Camera"));
        // The score panel opens 151 frames after death.
        Play.Frames(151);
        Assert.Equal("Open", Play.State("MenuGameCanvas/ScorePanel"));
        Assert.Equal(GameMainLoop.MainSceneState.EndGame, GameMainLoop.mCurrentState);
    }

    [Fact]
    public void OwnersOfTwoXSkipTheAdOffer()
    {
        Play.Start();
        Prefs.mIsPermanent2X = true;
        ToTheAdOffer();
        // An empty state means the offer panel never started. The 2x icon shows and gold counts
        // double.
        Assert.Equal("", Play.State("MenuGameCanvas/PlayAdsPanel"));
        Assert.Equal("Open", Play.State("MenuGameCanvas/X2Icon"));
        Assert.Equal(2, ManageTemplate<ScoreManage>.Instance.mIsDouble);
        Play.Frames(50);
        Assert.Equal(GameMainLoop.MainSceneState.RunGame, GameMainLoop.mCurrentState);
    }

    [Fact]
    public void AWatchedAdDoublesGoldAndAFailedAdShowsItsMessage()
    {
        Play.Start();
        ToTheAdOffer();
        Play.Run("call MenuGameCanvas/PlayAdsPanel Btn_PlayAds");
        Assert.Equal("Open", Play.State("GiftCanvas/LoadingPanel"));
        Play.Frames(2);
        // The loading panel opens at once and closes within two frames, then the double-gold box
        // opens.
        Assert.Equal("Close", Play.State("GiftCanvas/LoadingPanel"));
        Assert.Equal("Open", Play.State("MenuGameCanvas/DoubleGoldsBox"));
        Play.Frames(100);
        Assert.Equal("Open", Play.State("MenuGameCanvas/X2Icon"));
        Assert.Equal(GameMainLoop.MainSceneState.RunGame, GameMainLoop.mCurrentState);
        ManageTemplate<ScoreManage>.Instance.mSetGoldUI(5);
        // With the reward, 5 gold shows as 10.
        Assert.Equal("10", Play.Text("GameCanvas/SceneUI/Money"));
        // A later ad closed early earns nothing.
        TGSDK.adWatched = false;
        try { ControllerSingleton<AdManager_YoMob>.Instance.mShowRewardedAd(); Play.Frames(1); }
        finally { TGSDK.adWatched = true; }
        Assert.Equal("Open", Play.State("MenuGameCanvas/AdsFailedBox"));

        Play.Start();
        ToTheAdOffer();
        TGSDK.adAvailable = false;
        try { Play.Run("call MenuGameCanvas/PlayAdsPanel Btn_PlayAds", "frames 1"); }
        finally { TGSDK.adAvailable = true; }
        Assert.Equal("Open", Play.State("MenuGameCanvas/AdsFailedBox"));
        Assert.Equal("Video Playback Failure!", Play.Text("MenuGameCanvas/AdsFailedBox/Box/Text"));
        Play.Run("call MenuGameCanvas/AdsFailedBox LoadAdsVideoFaild_OK");
        Assert.Equal("Close", Play.State("MenuGameCanvas/AdsFailedBox"));
        // After the failure, gold is not doubled.
        Assert.Equal(1, ManageTemplate<ScoreManage>.Instance.mIsDouble);
    }

    static Dir Heading()
    {
        // The head's up vector decides: the larger of |x| and |y| wins, and a tie goes to the
        // vertical branch, so (0.7, 0.7) reads as Up.
        Vector3 v = Snake[0].rotation * Vector3.up;
        if (Mathf.Abs(v.x) > Mathf.Abs(v.y)) return v.x > 0 ? Dir.Right : Dir.Left;
        return v.y > 0 ? Dir.Up : Dir.Down;
    }

    [Fact]
    public void TheSnakeIsSteeredInAllThreeControlModes()
    {
        Play.Start();
        Play.StartRound();
        Play.Run("pointer InputArea down 360 640");
        // In the default mode a press freezes time and shows the ring.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Get<SpriteRenderer>("InputPointer/Ring").enabled);
        Play.Run("pointer InputArea drag 360 300");
        // A drag from y 640 to y 300 points down and shows DirD; moving to x 700 as well shows the
        // down-right arc.
        Assert.True(Play.Get<SpriteRenderer>("InputPointer/DirD").enabled);
        Play.Run("pointer InputArea drag 700 300");
        Assert.True(Play.Get<SpriteRenderer>("InputPointer/ArcRD").enabled);
        Play.Run("pointer InputArea up 700 300");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Get<SpriteRenderer>("InputPointer/ArcRD").enabled);
        Play.Frames(40);
        Assert.Equal(Dir.Right, Heading());
        // Releasing restores time. 40 frames later the head has gone down at least one unit and is
        // heading right.
        Assert.True(Snake[0].position.y <= -1);

        Play.Start();
        Play.Run("call MenuCanvas/TestPanel Btn_RapidMode");
        Play.StartRound();
        Play.Run("pointer InputArea down 360 640", "pointer InputArea drag 360 900");
        // Rapid mode does not freeze time while dragging.
        Assert.Equal(1f, Time.timeScale);
        Play.Run("pointer InputArea up 360 900", "frames 40");
        Assert.Equal(Dir.Up, Heading());

        Play.Start();
        Play.Run("call MenuCanvas/TestPanel Btn_ButtonMode");
        Play.StartRound();
        Play.Run("pointer Input2Area click 360 1000", "frames 40");
        // In button mode, a click high on the screen turns the snake up and a click at the left
        // turns it left.
        Assert.Equal(Dir.Up, Heading());
        Assert.True(Play.Get<SpriteRenderer>("Input2Area/Up").enabled);
        Play.Run("pointer Input2Area click 100 640", "frames 40");
        Assert.Equal(Dir.Left, Heading());
        Assert.Equal(Dir.Left, ManageTemplate<mGetQuaternion>.Instance.mAngleToDir(Snake[0].rotation));
        Play.Run("call MenuCanvas/TestPanel Btn_DefaultMode");
    }

    [Fact]
    public void DamageAndHealingMoveTheHpBarAndMaskAndDeathComesAtZero()
    {
        Play.Start();
        Play.StartRound();
        var head = ControllerSingleton<PlayerHeadCollider>.Instance;
        var hp = Play.Get<UnityEngine.UI.Image>("GameCanvas/SceneUI/HPgroup/HP");
        head.mHit();
        Assert.Equal(0.75f, ManageTemplate<PlayerState>.Instance.mHP);
        Assert.Equal(0.75f, hp.fillAmount);
        Assert.Equal(1f, Play.Get<CanvasGroup>("HPMaskPanel").alpha);
        // A hit drops HP to 0.75. The bar follows, the mask shows at full alpha, and the bar turns
        // red.
        Assert.Equal(new Color(1, 0, 0), hp.color);
        head.mHit();
        // A second hit straight away is ignored, and 30 frames later the mask has faded below
        // half.
        Assert.Equal(0.75f, ManageTemplate<PlayerState>.Instance.mHP);
        Play.Frames(30);
        Assert.True(Play.Get<CanvasGroup>("HPMaskPanel").alpha < 0.5f);

        ManageTemplate<PlayerState>.Instance.mAddHP(0.5f);
        // 0.75 + 0.5 is held at 1.
        Assert.Equal(1f, hp.fillAmount);
        Assert.True(ManageTemplate<ScoreManage>.Instance.mIsAddorSub);

        head.mIsCheck = false;
        head.mHit();
        // With mIsCheck off a hit does nothing; the flag is set back so that later hits count.
        Assert.Equal(1f, ManageTemplate<PlayerState>.Instance.mHP);
        head.mIsCheck = true;

        // The head runs into its own body.
        ManageTemplate<PlayerManage>.Instance.mAddBody(8);
        ControllerSingleton<InputManage>.Instance.mDirList.Add(Dir.Up);
        Play.Frames(13);
        ControllerSingleton<InputManage>.Instance.mDirList.Add(Dir.Left);
        Play.Frames(13);
        ControllerSingleton<InputManage>.Instance.mDirList.Add(Dir.Down);
        // Turning up, left and then down, 13 frames apart, runs the 12-segment snake into its own
        // body, which costs one hit.
        Play.Frames(40);
        Assert.Equal(0.75f, ManageTemplate<PlayerState>.Instance.mHP);

        Die();
        // Die's four hits from 0.75 bring HP to 0 and end the round.
        Assert.Equal(0f, ManageTemplate<PlayerState>.Instance.mHP);
        Assert.Equal(GameMainLoop.MainSceneState.EndGame, Loop.mMainSceneState);
    }

    [Fact]
    public void TheEndOfARoundSavesTheBestUnlocksItemsWithGoldAndGivesAGiftEverySecondRound()
    {
        Play.Start();
        for (int round = 1; round <= 2; round++)
        {
            // Round two starts from the exit box, which loads the menu scene again.
            if (round == 2) Play.Run("call MenuGameCanvas/ExitBox Btn_LoadScene 1", "frames 3");
            Play.StartRound();
            ManageTemplate<ScoreManage>.Instance.mSetScoreUI(7 * round);
            ManageTemplate<ScoreManage>.Instance.mSetGoldUI(60);
            for (int i = 0; i < 19; i++) ManageTemplate<FreeGiftManage>.Instance.GetGoldCount();
            Die();
            Play.Frames(201);
            Assert.Equal((7 * round).ToString(), Play.Text("MenuGameCanvas/ScorePanel/Score"));
            Assert.Equal(7 * round, Prefs.mBest);
            // The best score follows 7 and then 14, and mEffectiveNum counts the rounds that have
            // ended.
            Assert.Equal(round, Prefs.mEffectiveNum);
        }
        // 60 + 60 gold: the fifth item (100) unlocked, 20 carried over.
        Assert.Equal(5, Prefs.mPropUnlockData);
        Assert.Equal("20", Play.Text("MenuGameCanvas/ScorePanel/Gold"));
        Assert.Equal("Open", Play.State("GiftCanvas/UnlockPropPanel"));
        Assert.Equal("Open", Play.State("GiftCanvas/GiftPanel"));
        // The second round brings up the gift panel, with gold as the gift.
        Assert.Equal(FreeGiftManage.GiftType.Golds, ManageTemplate<FreeGiftManage>.Instance.mGiftType);

        Play.Frames(101);
        Assert.Equal("+5000", Play.Text("GiftCanvas/FreeGoldPanel/Text"));
        Assert.Equal("Close", Play.State("GiftCanvas/FreeGoldPanel"));
        // 101 frames later, 5000 gold has been paid and spent on unlocks, reaching 13 as the bonus
        // code does.
        Assert.Equal(13, Prefs.mPropUnlockData);
    }

    [Fact]
    public void PauseResumesThroughTheCountdownAndTheExitBoxOpens()
    {
        Play.Start();
        Play.StartRound();
        Play.Run("call GameCanvas/SceneUI Btn_Pause", "frames 2");
        Assert.Equal(GameMainLoop.MainSceneState.RunGame, GameMainLoop.mCurrentState);
        Play.Run("frames 50", "call GameCanvas/SceneUI Btn_Pause", "frames 2");
        // A press two frames into the round leaves it running. The press 50 frames later pauses it
        // and opens the options.
        Assert.Equal(GameMainLoop.MainSceneState.Pause, GameMainLoop.mCurrentState);
        Assert.True(ControllerSingleton<GameMain>.Instance.mPause);
        Assert.Equal("Open", Play.State("MenuGameCanvas/OptionPanel"));
        Vector3 at = Snake[0].position;
        Play.Frames(60);
        // The head stays put for all 60 paused frames.
        Assert.Equal(at, Snake[0].position);

        Play.Run("call MenuGameCanvas/OptionPanel Btn_Back", "frames 80");
        // Back resumes the round after 80 frames, and the head moves again.
        Assert.Equal(GameMainLoop.MainSceneState.RunGame, GameMainLoop.mCurrentState);
        Assert.False(ControllerSingleton<GameMain>.Instance.mPause);
        Play.Frames(5);
        Assert.NotEqual(at, Snake[0].position);

        Play.Run("key escape", "frames 2");
        // Escape also pauses, and the exit box then loads scene 1.
        Assert.Equal(GameMainLoop.MainSceneState.Pause, GameMainLoop.mCurrentState);
        Play.Run("frames 60", "call MenuGameCanvas/OptionPanel Btn_Exit");
        Assert.Equal("Open", Play.State("MenuGameCanvas/ExitBox"));
        Play.Run("call MenuGameCanvas/ExitBox Btn_LoadScene 1", "frames 1");
        Assert.Equal(1, SceneManager.current);
    }
}
