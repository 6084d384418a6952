/*
 * Drives the hero and shop menus through Play's command strings and checks the resulting UI,
 * animator states, saved prefs and loaded scene. Open calls Play.Start and presses a login-panel
 * button, so each test begins from that menu. Purchases made through the menus go to the billing
 * stub, which declines every one. Buy therefore calls PurchaseManager.ProcessPurchase directly to
 * stand in for a purchase the store granted. Prefs reads the saved state that those purchases
 * change.
 */
using CALNELIA.Purchase;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AvatarTests
{
    const string Scroll = "MenuAvatarCanvas/AvatarPanel/PanelScroll/ScrollRect";
    static IPrefsManage Prefs => ManageTemplate<IPrefsManage>.Instance;

    /// <summary>
    /// The argument only chooses the button: 3 presses Btn_avatar and any other value presses
    /// Btn_shopCart. It is never compared with SceneManager.current.
    /// </summary>
    static void Open(int scene)
    {
        Play.Start();
        Play.Run("call MenuCanvas/LoginPanel " + (scene == 3 ? "Btn_avatar" : "Btn_shopCart"), "frames 2");
    }

    /// <summary>
    /// Bypasses InitiatePurchase, which the billing stub always declines. The suffix is appended to
    /// the shared product-id prefix, so "hero" becomes com.welvania.crawlingworm2.hero.
    /// </summary>
    static void Buy(string product) =>
        ControllerSingleton<PurchaseManager>.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("com.welvania.crawlingworm2." + product)));

    [Fact]
    public void TheHeroCarouselSnapsShowsNameAndPriceBuyingIsDeclinedAndAnOwnedHeroPlays()
    {
        Open(3);
        Assert.Equal("Andrew", Play.Text("MenuAvatarCanvas/AvatarPanel/HeadBG/AvatarName"));
        Assert.False(Play.Get<Image>("MenuAvatarCanvas/AvatarPanel/Price").enabled);
        Assert.True(Play.Get<Image>("MenuAvatarCanvas/AvatarPanel/Play").enabled);
        // Two 30-pixel drags to the left, then a release with leftover velocity. The 200 frames
        // give the carousel time to come to rest.
        Play.Run("pointer " + Scroll + " down 400 600", "pointer " + Scroll + " drag 370 600", "pointer " + Scroll + " drag 340 600",
            "pointer " + Scroll + " up 340 600", "frames 200");
        // Multiplying by 31 turns the normalized position into a slot index. The next lines
        // require it to be within 0.001 of a whole slot other than 0, the slot shown on opening.
        float pos = Play.Get<ScrollRect>(Scroll).horizontalNormalizedPosition * 31;
        int hero = Mathf.RoundToInt(pos);
        Assert.True(hero > 0);
        Assert.Equal(hero, pos, 3);
        Assert.Equal(hero, PlayerGlobal.mRoleID);
        Assert.Equal(ManageTemplate<BaseDatas>.Instance.mAvatarNameArray[hero], Play.Text("MenuAvatarCanvas/AvatarPanel/HeadBG/AvatarName"));
        Assert.True(Play.Get<Image>("MenuAvatarCanvas/AvatarPanel/Price").enabled);
        Assert.False(Play.Get<Image>("MenuAvatarCanvas/AvatarPanel/Play").enabled);
        Assert.Equal(1f, Play.Find(Scroll).transform.GetChild(hero).localScale.x, 1);

        // The billing stub declines the purchase. The FailedPanel animator's state is the name of
        // its last trigger, "start". The LoadingPanel animator's state is "Close" because IsOpen
        // went false.
        Play.Run("call MenuAvatarCanvas/AvatarPanel Btn_BuyAvatar 2", "frames 1");
        Assert.Equal("start", Play.State("MenuAvatarCanvas/FailedPanel"));
        Assert.Equal("Close", Play.State("MenuAvatarCanvas/LoadingPanel"));
        Assert.False(Prefs.mGetHeroPurchaseData(hero));

        // Once the purchase is granted, the hero is saved as bought, its slot image is no longer
        // tinted and Play replaces Price. The same button then loads scene 2 and saves the hero as
        // current.
        Buy("hero");
        Play.Frames(1);
        Assert.True(Prefs.mGetHeroPurchaseData(hero));
        Assert.Equal(Color.white, Play.Find(Scroll).transform.GetChild(hero).GetChild(0).GetComponent<Image>().color);
        Assert.True(Play.Get<Image>("MenuAvatarCanvas/AvatarPanel/Play").enabled);
        Play.Run("call MenuAvatarCanvas/AvatarPanel Btn_BuyAvatar 2", "frames 12");
        Assert.Equal(2, SceneManager.current);
        Assert.Equal(hero, Prefs.mCurrentHero);
    }

    [Fact]
    public void TheCarouselOpensOnTheSavedHeroSoATouchThereChangesNoHero()
    {
        Open(3);
        Play.Run("pointer " + Scroll + " down 400 600", "pointer " + Scroll + " drag 340 600", "pointer " + Scroll + " up 340 600", "frames 200");
        int seen = PlayerGlobal.mRoleID;
        // After the first drag picks hero seen, escape leaves the panel and Btn_avatar opens it
        // again. A touch is then made without any drag.
        Play.Run("key escape", "frames 20", "call MenuCanvas/LoginPanel Btn_avatar", "frames 2", "pointer " + Scroll + " down 400 600", "frames 1");
        Assert.True(seen > 0);
        // In the Animator stub, "" is the state before any trigger. So the touch triggered nothing
        // on the chosen hero's avatar, while Slot0's avatar has had the "Start" trigger.
        Assert.Equal("", Play.State(Scroll + "/Slot" + seen + "/Avatar"));
        Assert.Equal("Start", Play.State(Scroll + "/Slot0/Avatar"));
    }

    [Fact]
    public void TheItemListShowsUnlockStateALongPressShowsDetailsAndADragMovesItAndFadesTheArrows()
    {
        Open(3);
        Transform grid = Play.Find("MenuAvatarCanvas/AvatarPanel/PropScroll/PropGridLayout").transform;
        // Item 3 is unlocked and shows its name. Item 4 is locked, shows its price and has a
        // tinted icon. Prices are formatted with thousands separators, as in "3,350".
        Assert.True(grid.GetChild(3).GetChild(2).gameObject.activeSelf);
        Assert.False(grid.GetChild(3).GetChild(1).gameObject.activeSelf);
        Assert.Equal("Cheese", grid.GetChild(3).GetChild(2).GetComponent<Text>().text);
        Assert.True(grid.GetChild(4).GetChild(1).gameObject.activeSelf);
        Assert.Equal("100", grid.GetChild(4).GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("3,350", grid.GetChild(14).GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.NotEqual(Color.white, grid.GetChild(4).GetChild(0).GetComponent<Image>().color);

        const string item = "MenuAvatarCanvas/AvatarPanel/PropScroll/PropGridLayout/Prop5";
        // After three frames the press is not yet long enough for the details dialog. After six
        // frames the dialog is shown, and releasing the pointer hides it.
        Play.Run("pointer " + item + " down 100 100", "frames 3");
        Assert.False(Play.Find("MenuAvatarCanvas/PropDialog").activeSelf);
        Play.Frames(3);
        Assert.True(Play.Find("MenuAvatarCanvas/PropDialog").activeSelf);
        Assert.Equal("Balloon : ", Play.Text("MenuAvatarCanvas/PropDialog/Name"));
        Assert.Equal("[Range:+200%]\n[Unlock :110]", Play.Text("MenuAvatarCanvas/PropDialog/Log"));
        Play.Run("pointer " + item + " up 100 100");
        Assert.False(Play.Find("MenuAvatarCanvas/PropDialog").activeSelf);

        const string list = "MenuAvatarCanvas/AvatarPanel/PropScroll";
        Play.Run("pointer " + list + " down 500 300", "pointer " + list + " drag 320 300", "frames 1");
        Assert.Equal(-17.5f / 2, grid.position.x, 1);
        Assert.Equal(0.5f, Play.Get<Image>("MenuAvatarCanvas/Arrows/ArrowL").color.a, 2);
        Assert.Equal(0.5f, Play.Get<Image>("MenuAvatarCanvas/Arrows/ArrowR").color.a, 2);
        Play.Run("pointer " + list + " up 320 300");
    }

    [Fact]
    public void TheShopListDragsItsPurchasesAreDeclinedAndAGrantedPurchaseGivesEachProduct()
    {
        Open(4);
        var item = Play.Get<CanvasGroup>("PurchaseCanvas/PurchasePanel/List/Item0");
        float alpha = item.alpha;
        // A 200-pixel drag upward moves the list above y = 5 and lowers the first item's alpha.
        Play.Run("pointer PurchaseCanvas/PurchasePanel/List down 360 300", "pointer PurchaseCanvas/PurchasePanel/List drag 360 500",
            "pointer PurchaseCanvas/PurchasePanel/List up 360 500", "frames 1");
        Assert.True(Play.Find("PurchaseCanvas/PurchasePanel/List").transform.position.y > 5);
        Assert.True(item.alpha < alpha);

        string log = Play.Logged(() => Play.Run("call PurchaseCanvas/PurchasePanel Btn_Buy 0", "frames 1"));
        Assert.Contains("purchase declined: com.welvania.crawlingworm2.noads", log);
        Assert.Equal("start", Play.State("PurchaseCanvas/FailedPanel"));
        Assert.False(Prefs.mIsPermanent2X);

        // Each product id sets its own flags. unlockheros also marks hero 31 as bought, and
        // unlockitems sets the unlock data to 32. Twelve frames later scene 3 is loaded.
        Buy("noads");
        Assert.True(Prefs.mIsPermanent2X);
        Buy("unlockheros");
        Assert.True(Prefs.mIsAllHerosUnlocked);
        Assert.True(Prefs.mGetHeroPurchaseData(31));
        Buy("unlockitems");
        Assert.Equal(32, Prefs.mPropUnlockData);
        Assert.True(Prefs.mIsAllPropsUnlocked);
        Play.Frames(12);
        Assert.Equal(3, SceneManager.current);

        Open(4);
        Buy("unlockall");
        Assert.True(Prefs.mIsPermanent2X && Prefs.mIsAllHerosUnlocked && Prefs.mIsAllPropsUnlocked);
        Assert.Equal(-1, Prefs.mGold);
        // An id that matches no product leaves the manager in its Failded state.
        Buy("other");
        Assert.Equal(PurchaseManager.PurchaseState.Failded, ControllerSingleton<PurchaseManager>.Instance.State);
    }
}
