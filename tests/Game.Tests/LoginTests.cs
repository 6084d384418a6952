/*
 * Checks the menu scene from a first launch: the saved defaults, the loading text and the scene
 * each login button opens, the guide pages, options, control modes, bonus codes, the daily free
 * hero, reminders, the leaderboard and saving between launches. Play.Start clears PlayerPrefs, so
 * each expectation is for a first run unless the test writes prefs itself. Launch goes through
 * Program.Main instead, with a saved-data file and commands on standard input, so one test can
 * compare two launches.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoginTests
{
    static IPrefsManage Prefs => ManageTemplate<IPrefsManage>.Instance;

    static int OwnedHeroes()
    {
        int n = 0;
        // Counts the true flags in the hero purchase data; a first run owns one hero.
        foreach (bool b in Prefs.mGetHeroAllPurchaseData()) if (b) n++;
        return n;
    }

    [Fact]
    public void TheStartWritesFirstRunDefaultsAndOpensTheLoginScreen()
    {
        Play.Start();
        Assert.Equal(1, SceneManager.current);
        Assert.NotNull(Play.Find("MenuCanvas/LoginPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("RoleBuyData"));
        Assert.Equal(4, PlayerPrefs.GetInt("PropBuyData"));
        Assert.True(Prefs.mIsMusic && Prefs.mIsSound);
        Assert.Equal(100, ManageTemplate<BaseDatas>.Instance.mPropPriceArray[4]);
    }

    [Fact]
    public void TheLoginScreenLoadsThenPlayShopAndHeroesOpenTheirScenes()
    {
        Play.Start();
        Play.Frames(2);
        // Two frames in, the text shows a percentage from 1 to 99 after "Loading..."; ten frames
        // later it is empty and the panel has reached ButtonStart.
        Assert.Matches(@"^Loading\.\.\.[1-9]\d?%$", Play.Text("MenuCanvas/LoginPanel/TxtLoad"));
        Play.Frames(10);
        Assert.Equal("", Play.Text("MenuCanvas/LoginPanel/TxtLoad"));
        Assert.Equal("ButtonStart", Play.State("MenuCanvas/LoginPanel"));

        Play.Run("call MenuCanvas/LoginPanel Btn_PlayGame", "frames 1");
        // Play loads scene 2 and counts one login. Shop and heroes, each from a fresh start, load
        // scenes 4 and 3.
        Assert.Equal(2, SceneManager.current);
        Assert.Equal(1, Prefs.mLoginNum);

        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel Btn_shopCart", "frames 1");
        Assert.Equal(4, SceneManager.current);
        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel Btn_avatar", "frames 1");
        Assert.Equal(3, SceneManager.current);
    }

    [Fact]
    public void TheGuideOpensAfterTheFirstLoadingAndPagesBySwipeAndButtons()
    {
        Play.Start();
        Play.Frames(60);
        Assert.Equal("Open", Play.State("MenuCanvas/GuidePanel"));
        Assert.Equal(1, Prefs.mLoginNum);
        Play.Frames(50);
        Assert.Equal(new[] { true, false }, new[] { Play.Get<Animator>("MenuCanvas/GuidePanel/Pages/Page0").GetBool("IsStart"),
            Play.Get<Animator>("MenuCanvas/GuidePanel/Pages/Page1").GetBool("IsStart") });

        Transform pages = Play.Find("MenuCanvas/GuidePanel/Pages").transform;
        Play.Run("pointer MenuCanvas/GuidePanel down 600 600", "pointer MenuCanvas/GuidePanel up 100 600", "frames 15");
        // Pages are 890 apart. A swipe to the left moves to page 1 at -890, and Next moves to page
        // 2 at -1780.
        Assert.Equal(-890f, pages.localPosition.x);
        Play.Run("call MenuCanvas/GuidePanel/Buttons Next", "frames 15");
        Assert.Equal(-1780f, pages.localPosition.x);
        Assert.Equal(-0f, Play.Find("MenuCanvas/GuidePanel/Sel").transform.localPosition.x);
        Play.Run("pointer MenuCanvas/GuidePanel down 100 600", "pointer MenuCanvas/GuidePanel up 600 600", "frames 15");
        Assert.Equal(-890f, pages.localPosition.x);
        for (int i = 0; i < 6; i++) Play.Run("call MenuCanvas/GuidePanel Btn_Right", "frames 15");
        // Six presses of Btn_Right from page 1 end at -3560, which is page 4, so paging stops at
        // that page.
        Assert.Equal(-3560f, pages.localPosition.x);

        Play.Run("call MenuCanvas/GuidePanel/Buttons Exit");
        Assert.Equal(0f, pages.localPosition.x);
        // Exit puts the pages back at page 0 and the marker Sel at -80; on page 2 the marker was
        // at 0.
        Assert.Equal(-80f, Play.Find("MenuCanvas/GuidePanel/Sel").transform.localPosition.x);
    }

    [Fact]
    public void OptionsToggleMusicAndSoundLabelsAndFlagsAndCreditsOpenAndClose()
    {
        Play.Start(SystemLanguage.ChineseSimplified);
        // With Chinese chosen, the labels are the Chinese words for on and off; the English run
        // below shows "on" and "off".
        Assert.Equal("开", Play.Text("MenuCanvas/OptionPanel/MusicText"));
        Play.Run("call MenuCanvas/OptionPanel Btn_Music");
        Assert.Equal("关", Play.Text("MenuCanvas/OptionPanel/MusicText"));
        Assert.False(Prefs.mIsMusic);
        // Each toggle changes both the saved flag and AudioGlobal's static flag.
        Assert.False(AudioGlobal.IsPlayMusic);
        Play.Run("call MenuCanvas/OptionPanel Btn_Music");
        Assert.True(Prefs.mIsMusic);

        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel Btn_option MenuCanvas/OptionPanel");
        Assert.Equal("Open", Play.State("MenuCanvas/OptionPanel"));
        Play.Run("call MenuCanvas/OptionPanel Btn_Sound");
        Assert.Equal("off", Play.Text("MenuCanvas/OptionPanel/SoundText"));
        Assert.False(Prefs.mIsSound);
        Assert.False(AudioGlobal.IsPlaySound);
        Play.Run("call MenuCanvas/OptionPanel Btn_Sound");
        Assert.Equal("on", Play.Text("MenuCanvas/OptionPanel/SoundText"));
        Assert.True(AudioGlobal.IsPlaySound);

        Play.Run("call MenuCanvas/OptionPanel Btn_Credits");
        Assert.Equal("start", Play.State("MenuCanvas/CreditsPanel"));
        Play.Run("pointer MenuCanvas/CreditsPanel click 10 10");
        // A click anywhere on the credits ends them. The options panel, still open, closes 50
        // frames later.
        Assert.Equal("end", Play.State("MenuCanvas/CreditsPanel"));
        Assert.Equal("Open", Play.State("MenuCanvas/OptionPanel"));
        Play.Frames(50);
        Assert.Equal("Close", Play.State("MenuCanvas/OptionPanel"));
    }

    [Fact]
    public void TheControlModeChoiceIsSavedAndUsedByTheInputScripts()
    {
        Play.Start();
        Play.Run("call MenuCanvas/OptionPanel Btn_ChangeCtrlerMod");
        Assert.Equal("open", Play.State("MenuCanvas/CtrlModePanel"));
        Play.Run("call MenuCanvas/CtrlModePanel Btn_ButtonMode", "frames 30");
        // Button mode saves 2 and moves the selection frame to y = -7.5 at scale 1.
        Assert.Equal(2, Prefs.mCtrlMode);
        Assert.Equal(-7.5f, Play.Find("MenuCanvas/CtrlModePanel/SelFrame").transform.position.y);
        Assert.Equal(1f, Play.Find("MenuCanvas/CtrlModePanel/SelFrame").transform.localScale.x);

        Play.StartRound();
        // Mode 2 turns the swipe input off and Input2Manager on; mode 1 from the test panel does
        // the reverse.
        Assert.False(Play.Get<InputManage>("InputArea").enabled);
        Assert.True(Play.Get<Input2Manager>("Input2Area").enabled);

        Play.Start();
        Play.Run("call MenuCanvas/TestPanel Btn_RapidMode");
        Assert.Equal(1, Prefs.mCtrlMode);
        Play.StartRound();
        Assert.True(Play.Get<InputManage>("InputArea").enabled);
        Assert.False(Play.Get<Input2Manager>("Input2Area").enabled);
    }

    [Fact]
    public void BonusCodesRewardByRedemptionCountAndRefuseUsedOrWrongCodes()
    {
        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel Btn_bonus", "text MenuCanvas/BonusPanel/InputField 99c97o65", "call MenuCanvas/BonusPanel Btn_OK");
        // The first code adds three heroes to the one already owned, four in all, and opens the
        // confirmation.
        Assert.Equal(4, OwnedHeroes());
        Assert.Equal("Get 3 free hero rewards!", Play.Text("MenuCanvas/ConfirmationPanel/Log"));
        Assert.Equal("start", Play.State("MenuCanvas/ConfirmationPanel"));

        Play.Run("call MenuCanvas/BonusPanel Btn_OK");
        // Entering the same code again changes nothing and shows the failure button at full alpha.
        Assert.Equal(4, OwnedHeroes());
        Assert.Equal(1f, Play.Get<CanvasGroup>("MenuCanvas/BonusPanel/BtnFalse").alpha);

        Play.Run("text MenuCanvas/BonusPanel/InputField 49m11198", "call MenuCanvas/BonusPanel Btn_OK");
        Assert.Equal("Success to receive 5000 Gold Award!", Play.Text("MenuCanvas/ConfirmationPanel/Log"));
        Assert.Equal(13, Prefs.mPropUnlockData);
        // The 5000 gold is spent on unlocks at once: 4060 of it takes the unlocked count from 4 to
        // 13, leaving 940.
        Assert.Equal(5000 - 4060, Prefs.mPropUnlockGold);

        Play.Run("text MenuCanvas/BonusPanel/InputField nocode", "call MenuCanvas/BonusPanel Btn_OK");
        Assert.Equal(1f, Play.Get<CanvasGroup>("MenuCanvas/BonusPanel/BtnFalse").alpha);
        // An unknown code is refused the same way. Both used codes are saved as one string, each
        // followed by a slash.
        Assert.Equal("99c97o65/49m11198/", PlayerPrefs.GetString("FUCKID"));
    }

    [Fact]
    public void TheDailyFreeHeroCountsDownAndUnlocksAHeroAndFlashesTheHeroesButtonWhenTheTimeHasPassed()
    {
        Play.Start();
        Assert.Matches(@"^\d{1,2}:\d\d:\d\d$", Play.Text("MenuCanvas/FreeHeroTimer/Countdown"));
        Assert.Equal(1, OwnedHeroes());

        DateTime past = DateTime.Now.AddDays(-1);
        // FreeTime is written as year/month/day/hour/minute. Setting it to 21:30 yesterday makes
        // the free hero due on the next load.
        PlayerPrefs.SetString("FreeTime", past.Year + "/" + past.Month + "/" + past.Day + "/21/30");
        SceneManager.LoadScene(1);
        Play.Frames(2);
        Assert.Equal(2, OwnedHeroes());
        Assert.Equal("Open", Play.State("MenuCanvas/FreeHeroPanel"));
        Assert.Equal(Prefs.mCurrentHero, PlayerGlobal.mRoleID);
        Transform button = Play.Find("MenuCanvas/LoginPanel/AvatarButton").transform;
        Assert.Equal(1f, button.localScale.x);
        Play.Frames(51);
        Assert.Equal("Close", Play.State("MenuCanvas/FreeHeroPanel"));
        Play.Frames(10);
        // The heroes button starts to pulse only after the free-hero panel has closed.
        Assert.True(button.localScale.x > 1);
        // For a four-digit year, the search from index 5 skips the slash at index 4 and finds the
        // one after the month. The day/hour/minute part is compared, showing that the timer was
        // written again.
        Assert.NotEqual(past.Day + "/21/30", PlayerPrefs.GetString("FreeTime").Substring(PlayerPrefs.GetString("FreeTime").IndexOf('/', 5) + 1));
    }

    [Fact]
    public void AReminderIsScheduledWhenTheGameIsPausedAndClearedOnResume()
    {
        Play.Start();
        Play.Run("app pause");
        // Pausing schedules exactly one reminder, and resuming clears the list.
        Assert.Single(NotificationManager.Scheduled);
        Assert.Contains("A new hero to unlock!", NotificationManager.Scheduled[0]);
        Play.Run("app resume");
        Assert.Empty(NotificationManager.Scheduled);
    }

    /// <summary>A launch of the start command with the saved-data file, typing these commands.</summary>
    static void Launch(string file, params string[] commands)
    {
        PlayerPrefs.DeleteAll();
        // PlayerPrefs, the time scale and the static control mode are reset as in Play.Start, so
        // only the file carries data from one launch to the next.
        Time.timeScale = 1;
        CtrlModeSelManager.mCtrlMode = 0;
        var input = Console.In;
        // The commands are joined one per line on standard input. The old reader is restored in
        // finally, even if Main throws.
        Console.SetIn(new System.IO.StringReader(string.Join("\n", commands)));
        try { Program.Main(new[] { file }); }
        finally { Console.SetIn(input); }
    }

    [Fact]
    public void ASecondLaunchWithTheSavedDataKeepsGoldHeroesBestAndUnlocksAndSkipsTheGuide()
    {
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        try
        {
            Launch(file, "frames 15", "call MenuCanvas/LoginPanel Btn_PlayGame", "frames 63", "call MenuGameCanvas/PlayAdsPanel Btn_PlayGame",
                "frames 153", "pointer InputArea down 360 640", "pointer InputArea drag 360 300", "pointer InputArea up 360 300", "frames 1100",
                "call MenuGameCanvas/ExitBox Btn_LoadScene 1", "frames 20", "call MenuCanvas/LoginPanel Btn_bonus",
                "text MenuCanvas/BonusPanel/InputField 99c97o65", "call MenuCanvas/BonusPanel Btn_OK",
                "text MenuCanvas/BonusPanel/InputField 49m11198", "call MenuCanvas/BonusPanel Btn_OK");
            int[] first = { Prefs.mGold + Prefs.mPropUnlockGold, OwnedHeroes(), Prefs.mBest, Prefs.mPropUnlockData };
            // Gold is summed with mPropUnlockGold. The first launch ends with 945 of it, four
            // heroes, a best of 1 and unlocks up to 13.
            Assert.Equal(new[] { 945, 4, 1, 13 }, first);

            Launch(file, "frames 80");
            Assert.Equal(first, new[] { Prefs.mGold + Prefs.mPropUnlockGold, OwnedHeroes(), Prefs.mBest, Prefs.mPropUnlockData });
            Assert.Equal("ButtonStart", Play.State("MenuCanvas/LoginPanel"));
            // The second launch keeps all four values, and after 80 frames the guide has not
            // started, so its state is empty.
            Assert.Equal("", Play.State("MenuCanvas/GuidePanel"));
        }
        finally { System.IO.File.Delete(file); }
    }

    [Fact]
    public void TheLeaderboardSignsInKeepsTheReportedScoreAndShowsIt()
    {
        Play.Start();
        Assert.True(Social.localUser.authenticated);
        var board = ControllerSingleton<LeaderboardsManager>.Instance;
        // Logged collects the debug output of both calls, and the expected texts are matched
        // exactly as they are logged.
        string log = Play.Logged(() => { board.ReportScore(4242); board.ShowLeaderboard(); });
        Assert.Contains("sucess = True", log);
        Assert.Contains("LocalPlayer 4242", log);
    }
}
