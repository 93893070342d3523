/*
 * Drives the game through Session from a booted menu and checks the economy by what a player sees:
 * coin and bucks balances, boost levels, dialog and toast texts, and the dump that Texts returns.
 * The ad result and StandInPays are switched only inside try/finally, so a failing assert cannot
 * leave them set for later tests. Billing answers are posted through EngineHost rather than given
 * inside the call, so each buy is followed by EngineHost.Frame before its asserts.
 */
using System;
using UnityEngine;
using Xunit;
using static Session;

// Boosts, credit shop, licence shop, daily gift, ads and the review prompt.
public class EconomyTests
{
    static UserData User { get { return Data.userData; } }
    static GameData Game { get { return Data.gameData; } }

    /// <summary>
    /// The asserts read this dump as entries of an object path and its text, such as
    /// "boost/zoom/cost/amountText: 200".
    /// </summary>
    static string Texts() { return Run("texts"); }

    /// <summary>
    /// Trim drops the trailing space when arg is empty, so Open("boost") runs "GameObjectProvider
    /// StartupObject boost", while Open("creditShop", "bucks") passes bucks as one more word.
    /// </summary>
    static void Open(string panel, string arg = "") { Run(("GameObjectProvider StartupObject " + panel + " " + arg).Trim()); }

    static Dialogue TopDialog() { return Active<Dialogue>(); }

    // A qualify round chosen and started in the menu (this resets boosts), before the boost shop.
    static void SelectQualify(string mode)
    {
        Run("stage " + mode + " 0 0", "DataClass GameQualifyStart");
    }

    // Shotgun: a clay launched by the game, put 'degrees' beside the aim line, then the shot; its score.
    static float ShotgunShotBeside(float degrees)
    {
        Run("TargetLauncher InitTarget", "TargetLauncher StartFire 1", "wait 0.6", "TargetLauncher StopFire");
        Vector3 cam = Game.mainCam.transform.position, aim = (Game.currentAimpoint1.position - cam).normalized;
        // Places the clay 15 units out along the aim direction turned by degrees about world up,
        // so its angle off the aim line is exactly degrees whatever its flight was.
        Game.currentTargetObj[0].transform.position = cam + Quaternion.AngleAxis(degrees, Vector3.up) * aim * 15f;
        SubGameControl.Instance.GameFire();
        EngineHost.Frame();
        return Game.lastPlayerScore;
    }

    [Fact]
    public void Boosts_ShopAndRoundDialogRaiseZoom_ConeWidens_ResetAfterRound()
    {
        BootToMenu();
        // 300 coins cover both buys: the first zoom level costs 100 (300 to 200) and the second
        // 200 (200 to 0), as the cost label and balances below confirm.
        User.Coin = 300;
        SelectQualify("shotgun");
        Open("boost");
        Active<BoostUI>(b => b.boostId == "zoom").ButtonAct_Boost();
        Run("wait 1");
        string shop = Texts();
        Assert.Equal(1, Game.GetBoostLevel("zoom"));
        Assert.Equal(200, User.Coin);
        Assert.Contains("boost/zoom/cost/amountText: 200", shop);
        Assert.Contains("boostBadge/anchor/anchor0/num: 1", shop);
        Assert.False(Scenes.Find("anchor1").activeSelf);

        Run("load shotgun", "wait 1");
        Open("boostInGame");
        Assert.Contains("boostInGame/zoom/effectText: +20%", Texts()); // the owned level's value
        Active<BoostInGameUI>(b => b.boostName == "zoom").ButtonSelect();
        EngineHost.Frame();
        Assert.True(GameControl.Instance.boostMenuIsPop);
        Assert.Contains("dlgBoost(Clone)/upgradeCost/amountText: 200", Texts());
        Active<DialogueBoost>().ButtonAct_Upgrade();
        Run("wait 1");
        Assert.Equal(2, Game.GetBoostLevel("zoom"));
        Assert.Equal(0, User.Coin);
        Assert.Null(Active<DialogueBoost>());
        Assert.False(GameControl.Instance.boostMenuIsPop);
        // At the top level the round's button opens nothing.
        Active<BoostInGameUI>(b => b.boostName == "zoom").ButtonSelect();
        EngineHost.Frame();
        Assert.Null(Active<DialogueBoost>());

        // Cone 2.2 degrees (barrel option 0.1), x1.4 at zoom level 2.
        Assert.Equal(1f, ShotgunShotBeside(2.8f));
        // 2.8 degrees lies between the two cone widths: 2.2 x 1.4 = 3.08 at level 2 covers the
        // clay, while the reset back to level 0 leaves 2.2, so the same shot misses.
        Data.ResetBoost();
        Assert.Equal(0, Game.GetBoostLevel("zoom"));
        Assert.Contains("boostInGame/zoom/effectText: +20%", Texts());
        Assert.Equal(0f, ShotgunShotBeside(2.8f));
    }

    [Fact]
    public void Boosts_ZoomScalesPaperTarget_SlowLengthensScopeTime_VideoUpgradeIsFree()
    {
        BootToMenu();
        SelectQualify("airgun");
        Run("load airgun", "wait 1");
        Transform face = Scenes.Find("face").transform;
        float size = face.localScale.x;
        ScopeAimTime scope = Game.scopeTime;
        Open("scopeAim");
        scope.StartAim();
        // The waits straddle the 5.5 s limit: at 5.4 s the scope is still on tab 0, at 5.6 s it
        // has timed out to tab 1.
        Run("wait 5.4");
        Assert.Equal(0, scope.infoTab.currentTab);
        Run("wait 0.2");
        Assert.Equal(1, scope.infoTab.currentTab); // 5 s x 1.1 (rifle option), then timed out

        Open("boostInGame");
        // Both levels come from the video button, which costs nothing, so the balance checked
        // after the loop is still the starting 0 coins.
        foreach (string boost in new[] { "zoom", "slow" })
        {
            Active<BoostInGameUI>(b => b.boostName == boost).ButtonSelect();
            EngineHost.Frame();
            Active<DialogueBoost>().ButtonAct_AdRward();
            Run("wait 1");
            Assert.Equal(1, Game.GetBoostLevel(boost));
        }
        Assert.Equal(0, User.Coin);
        // Zoom level 1 scales the target face by 1.2, the +20% the round's label shows for one
        // level; compared to four decimal places.
        Assert.Equal(size * 1.2f, face.localScale.x, 4);

        scope.StartAim();
        // 6.5 s and 6.7 s straddle the new limit of 6.6 s, the 5.5 s base times 1.2 for slow level
        // 1.
        Run("wait 6.5");
        Assert.Equal(0, scope.infoTab.currentTab);
        Run("wait 0.2");
        Assert.Equal(1, scope.infoTab.currentTab); // 5.5 s x 1.2
    }

    [Fact]
    public void Boosts_ShortOfCreditAsksToGoToShop_MaxLevelStops_FailedVideoKeepsLevel()
    {
        BootToMenu();
        User.Coin = 50;
        Open("boost");
        BoostUI slow = Active<BoostUI>(b => b.boostId == "slow");
        // Fifty coins are short of the first level, so nothing is paid and a dialog asks instead;
        // its option 0 opens the credit shop.
        slow.ButtonAct_Boost();
        EngineHost.Frame();
        Assert.Equal(0, Game.GetBoostLevel("slow"));
        Assert.Equal(50, User.Coin);
        Assert.StartsWith("Not enough coins.", TopDialog().messageText.text);
        TopDialog().ButtonActSelect(0);
        Run("wait 1");
        Assert.True(Scenes.Find("creditShop").activeSelf);
        // The credit shop comes up on tab 1 here, whereas opening it with "bucks" in the next test
        // shows tab 0.
        Assert.Equal(1, Active<CreditShopUI>().creditTab.currentTab);

        // One level short of the top: a buy reaches it, the next is refused.
        Game.SetBoostLevel("slow", 1);
        User.Coin = 200;
        slow.ButtonAct_Boost();
        // The first press pays 200 (200 to 0) for level 2, the top; the second is refused for the
        // level, not the coins, so no shop dialog opens at 0 coins.
        slow.ButtonAct_Boost();
        EngineHost.Frame();
        Assert.Equal(2, Game.GetBoostLevel("slow"));
        Assert.Equal(0, User.Coin);
        Assert.Equal("MAX    ", slow.cost.amountText.text);
        Assert.False(slow.cost.costType.gameObject.activeSelf);
        Assert.Null(TopDialog());

        // In the round: short of coins with the credit shop open, no second dialog; a skipped video leaves the level.
        Run("stage airgun 0 0", "load airgun", "wait 1");
        Open("creditShop");
        Open("boostInGame");
        Active<BoostInGameUI>(b => b.boostName == "zoom").ButtonSelect();
        EngineHost.Frame();
        DialogueBoost dlg = Active<DialogueBoost>();
        dlg.ButtonAct_Upgrade();
        EngineHost.Frame();
        Assert.Null(TopDialog());
        // Skipped counts as a failed video: the toast reports it and the boost dialog is left open
        // for another try.
        UnityEngine.Advertisements.Advertisement.StandInResult = UnityEngine.Advertisements.ShowResult.Skipped;
        try
        {
            dlg.ButtonAct_AdRward();
            EngineHost.Frame();
        }
        finally { UnityEngine.Advertisements.Advertisement.StandInResult = UnityEngine.Advertisements.ShowResult.Finished; }
        Assert.Equal(0, Game.GetBoostLevel("zoom"));
        Assert.Equal("Failed to video.", ToasterMessage.Instance.messageText.text);
        Assert.NotNull(Active<DialogueBoost>());
    }

    [Fact]
    public void CreditShop_UnpaidPurchaseKeepsBucks_PaidAddsPack_Exchange_FreeVideo()
    {
        BootToMenu();
        User.Bucks = 20;
        Open("creditShop", "bucks");
        CreditShopUI shop = Active<CreditShopUI>();
        Assert.Equal(0, shop.creditTab.currentTab);

        // The default billing answer is a decline: no bucks are added, and once the posted failure
        // runs the loading screen and toast are both closed.
        shop.ButtonAct_GetBucks(1);
        EngineHost.Frame();
        Assert.Equal(20, User.Bucks);
        Assert.False(Scenes.Find("loading").activeSelf);
        Assert.False(ToasterMessage.Instance.messageObj.activeSelf);

        // Paid, pack 1 adds 500: 20 + 500 = 520, and the toast names the amount.
        UnityEngine.Purchasing.StandardPurchasingModule.StandInPays = true;
        try
        {
            shop.ButtonAct_GetBucks(1);
            EngineHost.Frame();
        }
        finally { UnityEngine.Purchasing.StandardPurchasingModule.StandInPays = false; }
        Assert.Equal(520, User.Bucks);
        Assert.Equal("Bucks + 500", ToasterMessage.Instance.messageText.text);

        // Exchange pack 1 trades 10 bucks for 1000 coins (520 to 510) without billing, so the
        // balances change at once with no frame.
        shop.ButtonAct_GetCoins(1);
        Assert.Equal(510, User.Bucks);
        Assert.Equal(1000, User.Coin);

        // The free video adds 5 bucks (510 to 515) and starts a two-minute cooldown shown as
        // 02:00, with the timer on tab 0 while it counts.
        shop.ButtonAct_GetFreeAdBucks();
        Run("wait 0.5");
        Assert.Equal(515, User.Bucks);
        FreeAdBucksTimerUI timer = Active<FreeAdBucksTimerUI>();
        Assert.Equal(0, timer.timerTab.currentTab);
        Assert.Equal("02:00", timer.timerText.text);

        Restart();
        Assert.Equal(515, User.Bucks);
        Assert.Equal(1000, User.Coin);
    }

    [Fact]
    public void CreditShop_RefusesShortExchangeAndVideoInCooldown_OtherPackTable_OfferwallBalanceOnce()
    {
        BootToMenu();
        Open("shop");
        Open("creditShop");
        CreditShopUI dialog = Active<CreditShopUI>();
        CreditShop tab = Active<CreditShop>();
        User.Bucks = 9;
        // Nine bucks are short of the 10 that pack 1 costs in the test above, and of the tab's
        // pack 0, so both exchanges are refused with the toast.
        dialog.ButtonAct_GetCoins(1);
        tab.ButtonAct_GetCoins(0);
        Assert.Equal(9, User.Bucks);
        Assert.Equal(0, User.Coin);
        Assert.Equal("Not enough bucks.", ToasterMessage.Instance.messageText.text);

        UnityEngine.Purchasing.StandardPurchasingModule.StandInPays = true;
        try
        {
            tab.ButtonAct_GetBucks(1);
            EngineHost.Frame();
            // The tab's packs 1 and 6 together add 600 (9 to 609), and the loading screen is
            // closed after both.
            tab.ButtonAct_GetBucks(6);
            EngineHost.Frame();
        }
        finally { UnityEngine.Purchasing.StandardPurchasingModule.StandInPays = false; }
        Assert.Equal(609, User.Bucks);
        Assert.False(Scenes.Find("loading").activeSelf);

        tab.ButtonAct_GetFreeAdBucks();
        Run("wait 1");
        // The second press comes within the cooldown started by the first, so only one 5-buck
        // reward is paid: 609 to 614.
        tab.ButtonAct_GetFreeAdBucks();
        Run("wait 1");
        Assert.Equal(614, User.Bucks);
        FreeAdBucksTimerUI timer = Active<FreeAdBucksTimerUI>();
        // With the two 1 s waits since the first video, 119 s more make 121 s, past the 120 s
        // cooldown, so the timer shows its ready tab and nothing left.
        EngineHost.Run(119f, 0.25f);
        Assert.Equal(1, timer.timerTab.currentTab);
        Assert.Equal(0f, timer.GetRemainTime());

        TapjoyUnity.Tapjoy.StandInBalance = 30;
        dialog.ButtonAct_GotoTapjoy();
        Run("wait 1");
        // The first visit pays the 30 and leaves the balance at 0, so the second adds nothing: 614
        // to 644 once.
        dialog.ButtonAct_GotoTapjoy();
        Run("wait 1");
        Assert.Equal(644, User.Bucks);
        Assert.Equal(0, TapjoyUnity.Tapjoy.StandInBalance);
        // No offerwall content: the loading screen closes.
        TapjoyUnity.Tapjoy.StandInNoContent = true;
        dialog.ButtonAct_GotoTapjoy();
        Run("wait 1");
        Assert.False(Scenes.Find("loading").activeSelf);
        // A handler destroyed and made again (as a scene holding one would) pays a balance once.
        TapjoyUnity.Tapjoy.StandInNoContent = false;
        UnityEngine.Object.Destroy(TapjoyHandler.Instance.gameObject);
        EngineHost.Frame();
        new GameObject("TapjoyHandler").AddComponent<TapjoyHandler>();
        TapjoyUnity.Tapjoy.StandInBalance = 5;
        dialog.ButtonAct_GotoTapjoy();
        Run("wait 1");
        Assert.Equal(649, User.Bucks);
    }

    [Fact]
    public void License_ShowsLevel_GetLicenseOpensShopOnLicenseTab()
    {
        BootToMenu();
        Assert.Contains("bottomMenu/license/licenseText: 1", Texts());
        // The text shows the stored value plus one (2 shows "3"), while the sprite name uses the
        // value itself, in two digits.
        User.License = 2;
        LicenseUI license = Active<LicenseUI>();
        Assert.Equal("3", license.licenseText.text);
        Assert.Equal("license-02", license.licenseImage.sprite.name);

        license.ButtonAct_GetLicense();
        EngineHost.Frame();
        Assert.Equal("shop", GameControl.Instance.fsm.ActiveStateName);
        Open("shop"); // what the shop state does
        ShopUI shop = Active<ShopUI>();
        int licenseTab = (int)DCItemType.License;
        Assert.Equal(licenseTab, shop.itemTab.currentTab);
        Assert.True(shop.itemTab.transform.GetChild(licenseTab).gameObject.activeSelf);

        shop.itemTab.TabSelect(0); // the player looks at another tab
        license.ButtonAct_GetLicense();
        Assert.Equal(licenseTab, shop.itemTab.currentTab);
        Assert.Equal("shop", GameControl.Instance.fsm.ActiveStateName);
    }

    [Fact]
    public void DailyGift_NewDayPaysTenOnce_VideoAddsTenMore_FailedVideoAddsNothing()
    {
        // A first start is a new day: the menu opens the gift, its ten bucks paid.
        BootToMenu();
        AttendanceGift gift = Active<AttendanceGift>();
        Assert.Equal("+10", gift.rewardText.text);
        Assert.Equal(10, User.Bucks);
        Assert.Equal("title", GameControl.Instance.fsm.ActiveStateName);
        Assert.True(gift.freeAdBtn.interactable);

        UnityEngine.Advertisements.Advertisement.StandInResult = UnityEngine.Advertisements.ShowResult.Failed;
        try
        {
            gift.ButtonAct_AdRward();
            EngineHost.Frame();
        }
        finally { UnityEngine.Advertisements.Advertisement.StandInResult = UnityEngine.Advertisements.ShowResult.Finished; }
        Assert.Equal(10, User.Bucks);
        Assert.Equal("Failed to video.", ToasterMessage.Instance.messageText.text);
        Assert.False(Scenes.Find("loading").activeSelf);

        gift.ButtonAct_AdRward();
        EngineHost.Frame();
        // The video adds another 10, 20 in all; rewardText shows the total and the ad button is
        // hidden.
        Assert.Equal(20, User.Bucks);
        Assert.Equal("+20", gift.rewardText.text);
        Assert.False(gift.freeAdBtn.gameObject.activeSelf);
        // A second start the same day: no gift.
        Restart();
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.Equal(20, User.Bucks);
        Assert.Null(Active<AttendanceGift>());
    }

    [Fact]
    public void Ads_VideoFromReadyHandler_InterstitialEveryThirdGame_ReviewAfterThreePlays()
    {
        BootToMenu();
        // Only Unity Ads is ready: a skipped Unity video reports failure.
        Assert.False(AdmobHandler.Instance.IsReady());
        Assert.True(ADSController.IsVideoReady());
        bool? result = null;
        UnityEngine.Advertisements.Advertisement.StandInResult = UnityEngine.Advertisements.ShowResult.Skipped;
        try
        {
            ADSController.ShowVideo(ok => result = ok);
            EngineHost.Frame();
            Assert.False(result);
            // Once AdMob has loaded (the end-game request), it plays next, then Unity again.
            ADSController.RequestEndGameAds();
            EngineHost.Frame();
            Assert.True(AdmobHandler.Instance.IsReady());
            ADSController.ShowVideo(ok => result = ok);
            EngineHost.Frame();
            Assert.True(result);
            ADSController.ShowVideo(ok => result = ok);
            EngineHost.Frame();
            Assert.False(result);
        }
        finally { UnityEngine.Advertisements.Advertisement.StandInResult = UnityEngine.Advertisements.ShowResult.Finished; }

        // Logged returns the log written while the command runs; an interstitial that is shown
        // appears there as HandleInterstitialOpened.
        Func<string> endGame = () => Logged(() => Run("ADSController EndGameShowAds"));
        Assert.DoesNotContain("HandleInterstitialOpened", endGame() + endGame());
        Run("DataClass CheckReview");
        Assert.Null(TopDialog());
        // The third game shows the interstitial that the earlier RequestEndGameAds loaded, and
        // playCount has reached 3.
        Assert.Contains("HandleInterstitialOpened", endGame());
        Assert.Equal(3, ADSController.playCount);

        Run("DataClass CheckReview");
        EngineHost.Frame();
        Assert.Equal("Enjoying the game?\nPlease leave us a review!", TopDialog().messageText.text);
        // Option 1 puts the review off: IsReview becomes 1 and playCount starts again at 0, unlike
        // option 0 in the next test, which sets 2 and opens the store.
        TopDialog().ButtonActSelect(1);
        Assert.Equal(1, SettingData.Instance.IsReview);
        Assert.Equal(0, ADSController.playCount);
    }

    [Fact]
    public void Ads_InterstitialWaitsForLoad_ReviewAcceptedOpensStoreOnce()
    {
        BootToMenu();
        Func<string> endGame = () => Logged(() => Run("ADSController EndGameShowAds"));
        // Third game with nothing loaded: no ad, and the next game shows it once loaded.
        Assert.DoesNotContain("HandleInterstitialOpened", endGame() + endGame() + endGame());
        Run("ADSController RequestEndGameAds");
        Assert.Contains("HandleInterstitialOpened", endGame());
        Run("ADSController RequestEndGameAds");
        // Loaded again, the fifth game shows none, so the ad above was owed to the missed third
        // turn and not caused by the load alone.
        Assert.DoesNotContain("HandleInterstitialOpened", endGame());

        // Accepted: the store opens and it is never asked again.
        Run("DataClass CheckReview");
        EngineHost.Frame();
        Assert.Contains("Application.OpenURL https://play.google.com/", Logged(() => TopDialog().ButtonActSelect(0)));
        Assert.Equal(2, SettingData.Instance.IsReview);
        // Even after three more games and a 1 s wait, with IsReview at 2 the check opens no
        // dialog.
        for (int i = 0; i < 3; i++) endGame();
        Run("wait 1");
        Run("DataClass CheckReview");
        EngineHost.Frame();
        Assert.Null(TopDialog());
    }
}
