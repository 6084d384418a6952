/*
 * Pins down the game's rules by driving its real managers and a scripted player. The rules covered
 * are bit packing, sprite-sheet loading, number formatting, gold and hero unlocking, the free-gift
 * cycle, item rotation, swipe and tap input, the hero carousel and arc motion. Most tests call
 * Play.Start first, then reach shared instances through ManageTemplate or ControllerSingleton and
 * read stored progress through Prefs. Play.Run takes command strings that name frame counts,
 * button handlers on object paths, and pointer events with screen coordinates.
 */
using System.Collections.Generic;
using CALNELIA.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// An expression-bodied property, so it is looked up again on every use rather than held from
    /// an earlier test.
    /// </summary>
    static IPrefsManage Prefs => ManageTemplate<IPrefsManage>.Instance;

    [Fact]
    public void IBitPacksAndSetsBits()
    {
        // 5 is binary 101, so element 0 of the array is the lowest bit; the int.MinValue round
        // trip shows the sign bit survives packing both ways.
        Assert.Equal(5, IBit.BoolArrayToInteger(new[] { true, false, true }));
        Assert.Equal(int.MinValue, IBit.BoolArrayToInteger(IBit.IntegerToBoolArray(int.MinValue)));
        // With a length of 4, the array is padded with false above the highest set bit.
        Assert.Equal(new[] { true, false, true, false }, IBit.IntegerToBoolArray(5, 4));
        Assert.True(IBit.GetBoolFromInt(5, 2));
        Assert.False(IBit.GetBoolFromInt(5, 1));
        // The single-bit SetInt counts bits from 0: setting bit 1 of 5 gives 7, and clearing bit 0
        // of 7 gives 6.
        Assert.Equal(7, IBit.SetInt(5, 1, true));
        Assert.Equal(6, IBit.SetInt(7, 0, false));
        // The range form counts bits from 1 and includes both ends: positions 2 to 3 are bits 1
        // and 2, so 0 becomes 6 and 7 becomes 1, and 1 to 32 sets every bit, giving -1.
        Assert.Equal(6, IBit.SetInt(0, 2, 3, true));
        Assert.Equal(1, IBit.SetInt(7, 2, 3, false));
        Assert.Equal(-1, IBit.SetInt(1, 1, 32, true));
    }

    [Fact]
    public void ASpriteSheetGivesItsSpritesAndNotItsTexture()
    {
        Resources.Add("Sheet/head", new Material());
        for (int i = 0; i < 3; i++) Resources.Add("Sheet/head" + i, new Sprite());
        // The entry under the bare name is not a Sprite and is skipped, and a count of 2 stops at
        // head1 although head2 exists.
        Assert.Equal(new[] { "head0", "head1" }, System.Array.ConvertAll(IResources.LoadSprite("Sheet", "head", 2), s => s.name));
    }

    [Theory]
    [InlineData(999, "999")]
    [InlineData(123456, "123,456")]
    [InlineData(1234567, "1,234,567")]
    public void ThousandSeparatorsAreInsertedFromTheRight(int number, string text)
    {
        // Commas go every three digits counted from the units, and BaseDatas.IntToStr must give
        // the same text as the math helper.
        Assert.Equal(text, IMathf.ThousandSeparator(number));
        Assert.Equal(text, ManageTemplate<BaseDatas>.Instance.IntToStr(number));
    }

    [Fact]
    public void GoldUnlocksItemsInPriceOrderCarriesTheRestOverAndEndsWhenAllAreUnlocked()
    {
        Play.Start();
        var buy = ManageTemplate<BuyPrizeBase>.Instance;
        Prefs.mGold = 150;
        Prefs.mPropUnlockGold = 20;
        // 150 gold plus the 20 already put toward the next item unlocks items until the rest falls
        // short; the wallet empties and the remaining 70 is kept as progress.
        buy.Purchase_Gold(0);
        Assert.Equal(5, Prefs.mPropUnlockData);
        Assert.Equal(0, Prefs.mGold);
        Assert.Equal(70, Prefs.mPropUnlockGold);

        // Spending all of it leaves nothing behind.
        buy.Purchase_Gold(40);
        // 70 carried plus 40 is exactly the next price, so one item unlocks and both balances end
        // at zero.
        Assert.Equal(6, Prefs.mPropUnlockData);
        Assert.Equal(0, Prefs.mGold + Prefs.mPropUnlockGold);
        Prefs.mGold = 125;
        buy.Purchase_Gold(0);
        Assert.Equal(7, Prefs.mPropUnlockData);
        Assert.Equal(0, Prefs.mGold);

        // A sum this large unlocks every item up to 32, sets the all-unlocked flag and leaves both
        // balances at -1; gold given after that changes nothing.
        buy.Purchase_Gold(3000000);
        Assert.Equal(32, Prefs.mPropUnlockData);
        Assert.True(Prefs.mIsAllPropsUnlocked);
        Assert.Equal(-1, Prefs.mGold);
        Assert.Equal(-1, Prefs.mPropUnlockGold);
        buy.Purchase_Gold(100);
        Assert.Equal(32, Prefs.mPropUnlockData);
    }

    [Fact]
    public void RandomHeroesAreDistinctAndTooFewLeftUnlocksThemAll()
    {
        Play.Start();
        var buy = ManageTemplate<BuyPrizeBase>.Instance;
        // One hero, hero 0, is already owned, so three distinct draws make four.
        buy.Purchase_HeroRandom(3);
        int owned = 0;
        foreach (bool b in Prefs.mGetHeroAllPurchaseData()) if (b) owned++;
        Assert.Equal(4, owned);
        Assert.True(Prefs.mGetHeroPurchaseData(0));
        // Asking for more heroes than are still locked unlocks all of them instead.
        buy.Purchase_HeroRandom(29);
        Assert.True(Prefs.mIsAllHerosUnlocked);
        Assert.DoesNotContain(false, Prefs.mGetHeroAllPurchaseData());
    }

    [Fact]
    public void AFreeGiftComesEverySecondQualifyingRoundAlternatingGoldAndHeroes()
    {
        Play.Start();
        var gift = ManageTemplate<FreeGiftManage>.Instance;
        gift.mAwake();
        // GetGoldCount counts one coin eaten, and mCalculationFreeGift ends the round and reports
        // whether a gift is due.
        bool Round(int eaten)
        {
            for (int i = 0; i < eaten; i++) gift.GetGoldCount();
            return gift.mCalculationFreeGift();
        }
        Assert.False(Round(18));
        Assert.Equal(0, Prefs.mEffectiveNum);
        // The 18 coins are not lost: 1 more the next round brings mEffectiveNum to 1, so short
        // rounds carry their coins forward until they reach 19.
        Assert.False(Round(1));
        Assert.Equal(1, Prefs.mEffectiveNum);
        // The second qualifying round gives a gift, and gifts alternate Golds, then Hero.
        Assert.True(Round(19));
        Assert.Equal(FreeGiftManage.GiftType.Golds, gift.mGiftType);
        Assert.False(Round(19));
        Assert.True(Round(19));
        Assert.Equal(FreeGiftManage.GiftType.Hero, gift.mGiftType);

        // Once all items are unlocked, the gold gift is skipped and a Hero gift follows a Hero
        // gift; with heroes also all unlocked, gifts go back to Golds.
        Prefs.mIsAllPropsUnlocked = true;
        Round(19);
        Assert.True(Round(19));
        Assert.Equal(FreeGiftManage.GiftType.Hero, gift.mGiftType);
        Prefs.mIsAllHerosUnlocked = true;
        Round(19);
        Assert.True(Round(19));
        Assert.Equal(FreeGiftManage.GiftType.Golds, gift.mGiftType);
    }

    [Fact]
    public void TheItemRotationWrapsAtTheUnlockedCountAndSpeedsTheSnakeUp()
    {
        // Runs once with 4 items unlocked and once with all 32.
        for (int unlocked = 4; unlocked <= 32; unlocked += 28)
        {
            Play.Start();
            Prefs.mPropUnlockData = unlocked;
            Play.Run("frames 15", "call MenuCanvas/LoginPanel Btn_PlayGame", "frames 63", "call MenuGameCanvas/PlayAdsPanel Btn_PlayGame", "frames 50");
            ItemTests.ParkTheSnake();
            var spawned = new List<string>();
            for (int i = 0; i < 15; i++) spawned.Add(ItemTests.NextSpawn());
            // The 15th spawn wraps to item 01 with 4 unlocked and 04 with 32, and the speed is 6
            // against 4.
            Assert.Equal(unlocked == 4 ? "01" : "04", spawned[14]);
            Assert.Equal(unlocked == 4 ? 6f : 4f, ManageTemplate<PlayerManage>.Instance.Speed);
            // The random slot is one of the random items.
            Assert.Contains(int.Parse(spawned[11]), new[] { 5, 6, 7, 8, 9, 10, 12, 14, 15, 16, 17, 18, 20, 22, 24, 26, 28 });
        }
    }

    [Fact]
    public void ASwipeQueuesAtMostTwoTurnsAndNeverTheSameOrTheReverseDirection()
    {
        Play.Start();
        Play.Run("call MenuCanvas/TestPanel Btn_RapidMode");
        Play.StartRound();
        var input = ControllerSingleton<InputManage>.Instance;
        // The snake starts heading right, so a drag right (the same way) and back left (the
        // reverse) queue nothing.
        Play.Run("pointer InputArea down 360 640", "pointer InputArea drag 560 640", "pointer InputArea drag 360 640");
        Assert.Empty(input.mDirList);
        // Only Up is queued: the second upward drag repeats it and the drag down reverses it.
        Play.Run("pointer InputArea drag 360 840", "pointer InputArea drag 360 1040", "pointer InputArea drag 360 840");
        Assert.Equal(new[] { Dir.Up }, input.mDirList);
        // A drag of 40 by 20 is too short to count as a turn.
        Play.Run("pointer InputArea drag 400 860");
        Assert.Single(input.mDirList);
        // Right is queued second and the left drag, its reverse, is dropped.
        Play.Run("pointer InputArea drag 560 840", "pointer InputArea drag 360 840");
        Assert.Equal(new[] { Dir.Up, Dir.Right }, input.mDirList);
        // Turns come out in order, and with the queue empty the last one given is returned again.
        Assert.Equal(Dir.Up, input.GetInputDir());
        Assert.Equal(Dir.Right, input.GetInputDir());
        Assert.Equal(Dir.Right, input.GetInputDir());
        Play.Run("pointer InputArea up 360 840", "pointer InputArea down 360 840");
        Assert.Empty(input.mDirList);
        Play.Run("call MenuCanvas/TestPanel Btn_DefaultMode");
    }

    [Theory]
    [InlineData(360, 1000, Dir.Up)]
    [InlineData(280, 740, Dir.Up)]
    [InlineData(240, 740, Dir.Left)]
    [InlineData(100, 640, Dir.Left)]
    [InlineData(360, 200, Dir.Down)]
    [InlineData(700, 600, Dir.Right)]
    public void ButtonModeTurnsByTheQuarterAroundTheCentreThatIsTapped(int x, int y, Dir dir)
    {
        Play.Start();
        Play.Run("call MenuCanvas/TestPanel Btn_ButtonMode");
        Play.StartRound();
        // The larger offset from 360,640 picks the turn: 280,740 is 80 left and 100 up, so Up,
        // while 240,740 is 120 left and 100 up, so Left.
        Play.Run("pointer Input2Area click " + x + " " + y);
        Assert.Equal(dir, ControllerSingleton<Input2Manager>.Instance.GetInputDir());
        Play.Run("call MenuCanvas/TestPanel Btn_DefaultMode");
    }

    [Theory]
    [InlineData(5.4f, 100, 5)]
    [InlineData(5.4f, -100, 6)]
    public void TheHeroCarouselSnapsToTheNextHeroInTheDirectionOfTheFlick(float from, float velocity, int hero)
    {
        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel Btn_avatar", "frames 2");
        const string scroll = "MenuAvatarCanvas/AvatarPanel/PanelScroll/ScrollRect";
        var sr = Play.Get<ScrollRect>(scroll);
        Play.Run("pointer " + scroll + " down 400 600");
        // Positions span 31 gaps between 32 heroes, so 5.4/31 lies between heroes 5 and 6; a flick
        // of +100 snaps back to 5 and -100 on to 6.
        sr.horizontalNormalizedPosition = from / 31;
        sr.velocity = new Vector2(velocity, 0);
        Play.Run("pointer " + scroll + " up 400 600", "frames 100");
        Assert.Equal(hero, sr.horizontalNormalizedPosition * 31, 3);
        Assert.False(ControllerSingleton<IScrollAvatarManage>.Instance.mIsScrolling);
    }

    [Theory]
    [InlineData(0f, 700, 0)]
    [InlineData(1f, 100, 31)]
    public void AFlingPastAnEndOfTheCarouselStopsAtTheFirstOrLastHero(float from, int to, int hero)
    {
        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel Btn_avatar", "frames 2");
        const string scroll = "MenuAvatarCanvas/AvatarPanel/PanelScroll/ScrollRect";
        var sr = Play.Get<ScrollRect>(scroll);
        // Dragging the first hero further right or the last further left must not carry past
        // either end.
        sr.horizontalNormalizedPosition = from;
        Play.Run("pointer " + scroll + " down 400 600", "pointer " + scroll + " drag " + to + " 600", "pointer " + scroll + " up " + to + " 600");
        // Frames run here, not through the typed commands, so that an error in them fails the test.
        for (int i = 0; i < 100; i++) Engine.Step();
        Assert.Equal(hero, sr.horizontalNormalizedPosition * 31, 3);
        Assert.Equal(ManageTemplate<BaseDatas>.Instance.mAvatarNameArray[hero], Play.Text("MenuAvatarCanvas/AvatarPanel/HeadBG/AvatarName"));

        // Held past the end, then let go: the hero selected is the one shown.
        Play.Run("pointer " + scroll + " down 400 600", "pointer " + scroll + " drag " + to + " 600", "pointer " + scroll + " drag " + to + " 600",
            "pointer " + scroll + " up " + to + " 600", "frames 10");
        // The hero chosen on release matches the hero shown.
        Assert.Equal(hero, PlayerGlobal.mRoleID);
    }

    [Theory]
    [InlineData(0, 0, 4, 2)]
    [InlineData(0, 5, -3, 0)]
    public void AnArcRisesAboveBothEndsAndLandsOnItsEnd(float x1, float y1, float x3, float y3)
    {
        Time.timeScale = 1;
        var t = new GameObject("arc").transform;
        var curve = new ParaCurve(t, new Vector3(x1, y1), new Vector3(x3, y3));
        float top = y1;
        int frames = 0;
        // mUpdate returns true once the arc has landed; the loop stops there or at 200 frames,
        // tracking the highest y reached.
        for (; frames < 200 && !curve.mUpdate(t); frames++)
        {
            Engine.Step();
            top = Mathf.Max(top, t.position.y);
        }
        Assert.InRange(frames, 10, 60);
        Assert.True(top > Mathf.Max(y1, y3) + 1);
        // The arc settles 0.01 right of and 0.01 below the given end point, and further calls keep
        // returning true.
        Assert.Equal(new Vector3(x3 + 0.01f, y3 - 0.01f, 0), t.position);
        Assert.True(curve.mUpdate(t));
        Object.Destroy(t.gameObject);
    }
}
