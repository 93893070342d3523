using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start (title, sign-in, menu), menu navigation, season selection and unlock, save and load,
// and the framework they rest on (providers, dialogs, panels, localization, sounds).
public class StartTests
{
    static string State() { return GameControl.Instance.fsm.ActiveStateName; }

    [Fact]
    public void BootShowsTitle_StartSignsInAndReachesMenu_OptOutUsesOfflineProfile()
    {
        Session.Boot();
        string title = Session.Run("texts");
        Assert.Contains("UICanvas/title: Shooting Range", title);
        Assert.Contains("UICanvas/LoadSceneUI/interect/startBtn/text: Start", title);
        Assert.False(GameServiceManager.Instance.IsAuthenticated());

        string menu = Session.Run("LoadSceneUI ButtonAct_Start", "wait 2", "texts");
        Assert.Contains("UICanvas/Panels/titleMenu/airgun/name: Air Rifle", menu);
        Assert.Contains("UICanvas/Panels/titleMenu/airgun/seasonNumText: Season 1", menu);
        Assert.Contains("UICanvas/Panels/bottomMenu/coinNum/numLabel: 0", menu);
        Assert.DoesNotContain("startBtn", menu);
        Assert.Equal("title", State());
        Assert.True(GameServiceManager.Instance.IsAuthenticated());
        Assert.Equal(PlayGamesPlatform.StandInPlayerName, Session.Data.gameData.playerData.name);
        Assert.Equal(PlayGamesPlatform.StandInPlayerId, Session.Data.gameData.playerData.id);

        // Signed out in the options: the next start does not sign in and plays as a guest.
        Session.Run("playService ButtonAct_Logout");
        Session.Restart();
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.Equal("title", State());
        Assert.False(GameServiceManager.Instance.IsAuthenticated());
        Assert.StartsWith("Guest_", Session.Data.gameData.playerData.id);
    }

    [Fact]
    public void MenuButtonsSendGameControlEventsAndBackReturns()
    {
        Session.BootToMenu();
        Session.Run("airgun ButtonAct");
        Assert.Equal("airgun", State());
        Session.Run("bottomMenu ButtonAct_Back");
        Assert.Equal("title", State());

        // From the shop, back steps to the state it was opened from.
        Session.Run("shotgun ButtonAct", "bottomMenu ButtonAct_SendEvent SHOP");
        Assert.Equal("shop", State());
        Session.Run("bottomMenu ButtonAct_Back");
        Assert.Equal("shotgun", State());

        // A back button (PMButtonToBack) and GameControlFsmBack go to the previous state.
        GameObject back = new GameObject("backBtn");
        back.AddComponent<PMButtonToBack>();
        Session.Run("airpistol ButtonAct");
        back.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("shotgun", State());
        back.AddComponent<GameControlFsmBack>();
        back.SendMessage("BackEvent");
        Assert.Equal("airpistol", State());

        // Versus: back refunds and returns to the chosen mode, but nothing leaves a match in play.
        Session.Run("stage ShotGun 0 0", "bottomMenu ButtonAct_SendEvent VS");
        Assert.Equal("vs", State());
        Session.Data.gameData.isVSPlay = true;
        Session.Run("bottomMenu ButtonAct_Back", "bottomMenu ButtonAct_SendEvent SHOP");
        Assert.Equal("vs", State());
        Session.Data.gameData.isVSPlay = false;
        Session.Run("bottomMenu ButtonAct_Back");
        Assert.Equal("shotgun", State());
    }

    [Fact]
    public void StageSelectionAndSeasonUnlockPaidWithCoins()
    {
        Session.BootToMenu();
        UserData ud = Session.Data.userData;
        Session.Run("stage AirPistol 0 0");
        Assert.Equal(DCGameMode.AirPistol, Session.Data.gameData.selectedGameMode);
        Assert.Same(SeasonStatic.GetSeasonStatic(DCGameMode.AirPistol, 0), Session.Data.gameData.currentSeasonStatic);
        Assert.Same(ud.airpistolSeason[0].stageList[0], Session.Data.gameData.currentStageData);

        // The unlock dialog shows the season and its price; yes pays it (what the season list does).
        SeasonStatic season = SeasonStatic.GetSeasonStatic(DCGameMode.AirPistol, 1);
        System.Func<DlgUnlockSeason> open = () =>
        {
            DlgUnlockSeason d = PrefabProvider.Instance.InstancePrefab("dlgUnlockSeason", null, "UIAnchorOver").GetComponent<DlgUnlockSeason>();
            d.Init(DCGameMode.AirPistol, 1, n =>
            {
                if (n != 0) return;
                if (!ud.ConsumeCost(season.unlockCost)) { NotEnoughCredit.PopNotEnoughDlg(season.unlockCost); return; }
                ud.airpistolSeason[1].isPlayable = true;
                Session.Data.SaveUserData();
            });
            return d;
        };
        DlgUnlockSeason dlg = open();
        Assert.Equal("1000", dlg.costControl.amountText.text);
        Assert.Equal("airpistol-1", dlg.iconImage.sprite.name);
        dlg.ButtonActSelect(0);
        Session.Run("wait 0.5");
        Assert.True(dlg == null);
        Assert.False(ud.airpistolSeason[1].isPlayable);
        Assert.Contains("Not enough coins", Object.FindObjectOfType<Dialogue>().messageText.text);

        ud.Coin = 1500;
        open().ButtonActSelect(0);
        Assert.True(ud.airpistolSeason[1].isPlayable);
        Assert.Equal(500, ud.Coin);
        GameObject button = Scenes.Find("airpistol");
        button.SetActive(false);
        button.SetActive(true);
        Assert.Contains("titleMenu/airpistol/seasonNumText: Season 2", Session.Run("texts"));
        Session.Run("stage AirPistol 1 0");
        Assert.Equal(1, Session.Data.gameData.selectedSeason);
    }

    [Fact]
    public void FirstStartGetsFreshProfile_SavedChangesComeBackOnRestart()
    {
        Session.BootToMenu();
        UserData ud = Session.Data.userData;
        Assert.Equal(0, ud.Coin);
        Assert.Equal(new[] { true, false }, ud.airgunSeason.Select(s => s.isPlayable));
        Assert.Equal(2, ud.shotgunSeason.Count);
        Assert.Equal(System.Enum.GetValues(typeof(DCItemType)).Length, ud.equippedItemList.Count);

        ud.Coin = 321;
        ud.shotgunSeason[1].isPlayable = true;
        Session.Data.SaveUserData();
        ud.Bucks = 99; // not saved
        Session.Restart();
        Assert.Equal(321, Session.Data.userData.Coin);
        Assert.Equal(0, Session.Data.userData.Bucks);
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.True(Session.Data.userData.shotgunSeason[1].isPlayable);
        Assert.Equal(2, Session.Data.userData.shotgunSeason.Count);
        Assert.Contains("bottomMenu/coinNum/numLabel: 321", Session.Run("texts"));
    }

    [Fact]
    public void ProviderRegistersPanelsInAwake_PanelOpensWithArgAndClosesAfterQuit()
    {
        Session.BootToMenu();
        GameObjectProvider gop = GameObjectProvider.Instance;
        Assert.False(gop.gameObject.activeSelf);
        Assert.Same(Scenes.Find("creditShop"), gop.GetObject("creditShop"));
        Assert.Null(gop.GetObject("nothing"));
        Assert.Same(GameControl.Instance.fsm, gop.GetFSM("GameControl"));

        CreditShopUI shop = Session.Find<CreditShopUI>("creditShop");
        gop.StartupObject("creditShop", "coin");
        Assert.True(shop.gameObject.activeSelf);
        Assert.True(shop.creditTab.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(shop.creditTab.transform.GetChild(0).gameObject.activeSelf);
        gop.QuitObject("creditShop");
        Assert.True(shop.isQuit);
        Assert.True(shop.gameObject.activeSelf);
        Session.Run("wait 0.3");
        Assert.False(shop.gameObject.activeSelf);
        Assert.False(shop.isQuit);
    }

    [Fact]
    public void DialogueAnswersItsHandlerOnceAndCloses_AutoCloseAnswersNo()
    {
        Session.BootToMenu();
        var answers = new System.Collections.Generic.List<int>();
        Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
        dlg.Init("t", null, "Sure?", "Yes", "", answers.Add);
        Assert.Equal("UIAnchorOver", dlg.transform.parent.name);
        Assert.Equal("Sure?", dlg.messageText.text);
        Assert.False(dlg.noBtn.activeSelf);
        Assert.False(dlg.iconImage.gameObject.activeSelf);
        dlg.ButtonActSelect(0);
        dlg.ButtonActSelect(1);
        Assert.Equal(new[] { 0 }, answers);
        Session.Run("wait 0.5");
        Assert.True(dlg == null);

        dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
        dlg.Init("", null, "Sure?", "Yes", "No", answers.Add, true);
        Session.Run("wait 4");
        Assert.Single(answers);
        Session.Run("wait 1.5");
        Assert.Equal(new[] { 0, 1 }, answers);
        Assert.True(dlg == null);
    }

    [Fact]
    public void LocalizationFollowsLanguageAndFallsBack()
    {
        Session.BootToMenu();
        Localization.language = "korean";
        Assert.Equal("예", Localization.Get("yes"));
        Assert.Contains("titleMenu/airgun/seasonNumText: 시즌 1", Session.Run("texts"));
        Assert.Equal("noSuchKey", Localization.Get("noSuchKey"));
        Localization.language = "japanese"; // no column: the first language
        Assert.Equal("Yes", Localization.Get("yes"));
        Localization.language = "english";
    }

    [Fact]
    public void NamedSoundPlaysAndItsObjectGoesWhenItEnds()
    {
        Session.BootToMenu();
        DCUtility.soundPop("win", Vector3.zero);
        GameObject one = GameObject.Find("audio-win");
        Assert.True(one.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("win", one.GetComponent<AudioSource>().clip.name);

        DCUtility.soundPopAtOrigin("clap");
        AudioSource pooled = PathologicalGames.PoolManager.Pools["audio"].GetComponentsInChildren<AudioSource>().Single();
        Assert.Equal("clap", pooled.clip.name);
        Session.Run("wait 0.2");
        Assert.True(one == null);
        Assert.False(pooled.gameObject.activeSelf);

        DCUtility.soundPop("nothing", Vector3.zero);
        SettingData.Instance.effectVolume = 0;
        DCUtility.soundPop("win", Vector3.zero);
        Assert.Null(GameObject.Find("audio-nothing"));
        Assert.Null(GameObject.Find("audio-win"));
    }
}
