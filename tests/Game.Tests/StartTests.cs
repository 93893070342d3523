/*
 * Each test boots a fresh data folder through Session, usually presses start to reach the menu,
 * then drives the game with typed host lines and direct component calls. It checks printed texts,
 * component fields and the GameControl FSM state. The engine is one per process, so every test
 * begins with Boot or BootToMenu and does not rely on an earlier test's state. The "wait" lines
 * advance the engine so that timed closes, fades and sounds finish before the next assertion.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static Session;

// The start (title, sign-in, menu), menu navigation, the season unlock dialog, save and load,
// and the framework they rest on (providers, dialogs, panels, sounds).
public class StartTests
{
    /// <summary>
    /// Name of the GameControl FSM's active state, such as "title" at the menu or "shop" after
    /// SendEvent SHOP. The navigation checks compare it after each button.
    /// </summary>
    static string State() { return GameControl.Instance.fsm.ActiveStateName; }

    [Fact]
    public void BootShowsTitle_StartSignsInAndReachesMenu()
    {
        Boot();
        // Past its wait the title turns the start button on; the gauge is empty.
        Assert.Contains("LoadSceneUI/interect/startBtn/text: Start", Run("texts"));
        Assert.Equal(0f, Find<LoadSceneUI>("LoadSceneUI").gaugeObj.transform.localScale.x);
        // Sign-in happens only on start. Before it the service reports not authenticated; after
        // the two-second wait it is authenticated and the platform's player name and id have been
        // copied into playerData.
        Assert.False(GameServiceManager.Instance.IsAuthenticated());
        string loading = Run("LoadSceneUI ButtonAct_Start", "texts");
        Assert.Contains("interect/loading/text: Loading...", loading);
        Assert.DoesNotContain("startBtn", loading);

        // "wait 2" lets the loading finish and the menu scene appear. On a first start the coin
        // label reads 0.
        string menu = Run("wait 2", "texts");
        Assert.Contains("UICanvas/Panels/titleMenu/airgun/name: Air Rifle", menu);
        Assert.Contains("UICanvas/Panels/titleMenu/airgun/seasonNumText: Season 1", menu);
        Assert.Contains("UICanvas/Panels/bottomMenu/coinNum/numLabel: 0", menu);
        Assert.DoesNotContain("startBtn", menu);
        Assert.Equal("title", State());
        Assert.True(GameServiceManager.Instance.IsAuthenticated());
        Assert.Equal(PlayGamesPlatform.StandInPlayerName, Data.gameData.playerData.name);
        Assert.Equal(PlayGamesPlatform.StandInPlayerId, Data.gameData.playerData.id);
    }

    [Fact]
    public void MenuButtonsSendGameControlEventsAndBackReturns()
    {
        BootToMenu();
        // Each mode button sends its event to GameControl, and the bottom menu's back returns to
        // title.
        Run("airgun ButtonAct");
        Assert.Equal("airgun", State());
        Run("bottomMenu ButtonAct_Back");
        Assert.Equal("title", State());

        // From the shop, back steps to the state it was opened from.
        Run("shotgun ButtonAct", "bottomMenu ButtonAct_SendEvent SHOP");
        Assert.Equal("shop", State());
        Run("bottomMenu ButtonAct_Back");
        Assert.Equal("shotgun", State());
        // The shop's own back button and the back key do the same.
        Run("bottomMenu ButtonAct_SendEvent SHOP", "shopBack ButtonAct");
        Assert.Equal("shotgun", State());
        Run("bottomMenu ButtonAct_SendEvent SHOP", "back");
        Assert.Equal("shotgun", State());

        // Versus: back refunds and returns to the chosen mode, but nothing leaves a match in play.
        Run("stage ShotGun 0 0", "bottomMenu ButtonAct_SendEvent VS");
        Assert.Equal("vs", State());
        // While isVSPlay is true, neither back nor the SHOP event moves the FSM out of vs. Once it
        // is cleared, back returns to shotgun.
        Data.gameData.isVSPlay = true;
        Run("bottomMenu ButtonAct_Back", "bottomMenu ButtonAct_SendEvent SHOP");
        Assert.Equal("vs", State());
        Data.gameData.isVSPlay = false;
        Run("bottomMenu ButtonAct_Back");
        Assert.Equal("shotgun", State());

        // A tap on a mode button opens its screen and sets the scene that the start loads.
        Run("stage AirGun 0 0", "click airpistol");
        Assert.Equal("airpistol", State());
        // START_AIRPISTOL plus half a second lets the scene set GunControl's style. The FSM print
        // starts with "= ", so it is trimmed before comparing.
        Run("fsm GameControl event START_AIRPISTOL", "wait 0.5");
        Assert.Equal(DCGameStyle.AirPistol, GunControl.Instance.gameStyle);
        Assert.Equal("= ready", Run("fsm SubGameControl").Trim());
    }

    [Fact]
    public void SeasonUnlockDialogShowsSeasonAndCost_PassesTheAnswerAndCloses()
    {
        BootToMenu();
        var answers = new System.Collections.Generic.List<int>();
        // InstancePrefab parents the dialog under the named anchor. Init takes the mode, season
        // index 1 and a callback that receives the chosen button index.
        DlgUnlockSeason dlg = PrefabProvider.Instance.InstancePrefab("dlgUnlockSeason", null, "UIAnchorOver").GetComponent<DlgUnlockSeason>();
        dlg.Init(DCGameMode.AirPistol, 1, answers.Add);
        Assert.Equal("1000", dlg.costControl.amountText.text);
        Assert.Equal("airpistol-1", dlg.iconImage.sprite.name);
        // Only the first press reaches the callback. After wait 0.5 the dialog object is
        // destroyed, so Unity's null comparison on dlg holds.
        dlg.ButtonActSelect(1);
        dlg.ButtonActSelect(0);
        Assert.Equal(new[] { 1 }, answers);
        Run("wait 0.5");
        Assert.True(dlg == null);
    }

    [Fact]
    public void FirstStartGetsFreshProfile_SavedChangesComeBackOnRestart()
    {
        BootToMenu();
        UserData ud = Data.userData;
        // A fresh profile has no coins, only the first air rifle season playable, two shotgun
        // seasons, and one equipped slot per DCItemType value.
        Assert.Equal(0, ud.Coin);
        Assert.Equal(new[] { true, false }, ud.airgunSeason.Select(s => s.isPlayable));
        Assert.Equal(2, ud.shotgunSeason.Count);
        Assert.Equal(System.Enum.GetValues(typeof(DCItemType)).Length, ud.equippedItemList.Count);

        ud.Coin = 321;
        ud.shotgunSeason[1].isPlayable = true;
        Data.SaveUserData();
        ud.Bucks = 99; // not saved
        // Restart reboots on the same folder, so Coin comes back as saved and the unsaved 99 Bucks
        // is gone.
        Restart();
        Assert.Equal(321, Data.userData.Coin);
        Assert.Equal(10, Data.userData.Bucks); // the day's gift, saved when paid
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        // The season flag survives the reload, and the count is still two after the menu loads.
        Assert.True(Data.userData.shotgunSeason[1].isPlayable);
        Assert.Equal(2, Data.userData.shotgunSeason.Count);
        Assert.Contains("bottomMenu/coinNum/numLabel: 321", Run("texts"));
    }

    [Fact]
    public void ProviderRegistersPanelsInAwake_PanelOpensWithArgAndClosesAfterQuit()
    {
        BootToMenu();
        GameObjectProvider gop = GameObjectProvider.Instance;

        CreditShopUI shop = Find<CreditShopUI>("creditShop");
        // The "coin" argument picks the second child tab of creditTab and hides the first.
        gop.StartupObject("creditShop", "coin");
        Assert.True(shop.gameObject.activeSelf);
        Assert.True(shop.creditTab.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(shop.creditTab.transform.GetChild(0).gameObject.activeSelf);
        // QuitObject only sets isQuit. The panel stays active until its 0.3 s close runs, then it
        // is inactive and the flag is reset.
        gop.QuitObject("creditShop");
        Assert.True(shop.isQuit);
        Assert.True(shop.gameObject.activeSelf);
        Run("wait 0.3");
        Assert.False(shop.gameObject.activeSelf);
        Assert.False(shop.isQuit);

        // A killed plain panel stays in its group and is passed over.
        gop.KillObject("loading");
        Run("wait 0.1");
        // After KillObject, GetObjectNotActive no longer returns the loading panel. The child
        // startup and quit calls on it must still run without throwing.
        Assert.Null(gop.GetObjectNotActive("loading"));
        gop.StartupChildObject("loading");
        gop.QuitChildObject("loading");
    }

    [Fact]
    public void DialogueAnswersItsHandlerOnceAndCloses_AutoCloseAnswersNo()
    {
        BootToMenu();
        var answers = new System.Collections.Generic.List<int>();
        Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
        // An empty "no" text hides the no button, and a null icon hides the icon image.
        dlg.Init("t", null, "Sure?", "Yes", "", answers.Add);
        Assert.Equal("UIAnchorOver", dlg.transform.parent.name);
        Assert.Equal("Sure?", dlg.messageText.text);
        Assert.False(dlg.noBtn.activeSelf);
        Assert.False(dlg.iconImage.gameObject.activeSelf);
        dlg.ButtonActSelect(0);
        dlg.ButtonActSelect(1);
        Assert.Equal(new[] { 0 }, answers);
        Run("wait 0.5");
        Assert.True(dlg == null);

        dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
        // The final true turns on auto close. Nothing is answered by 4 s; by 5.5 s the dialog has
        // answered 1 (no) and been destroyed.
        dlg.Init("", null, "Sure?", "Yes", "No", answers.Add, true);
        Run("wait 4");
        Assert.Single(answers);
        Run("wait 1.5");
        Assert.Equal(new[] { 0, 1 }, answers);
        Assert.True(dlg == null);
    }

    [Fact]
    public void NamedSoundPlaysAndItsObjectGoesWhenItEnds()
    {
        BootToMenu();
        // soundPop creates an object named "audio-" plus the clip name, playing that clip.
        // soundPopAtOrigin instead takes a source from the "audio" pool, which holds exactly one
        // here.
        DCUtility.soundPop("win", Vector3.zero);
        GameObject one = GameObject.Find("audio-win");
        Assert.True(one.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("win", one.GetComponent<AudioSource>().clip.name);

        DCUtility.soundPopAtOrigin("clap");
        AudioSource pooled = PathologicalGames.PoolManager.Pools["audio"].GetComponentsInChildren<AudioSource>().Single();
        Assert.Equal("clap", pooled.clip.name);
        // After 0.2 s both sounds have ended: the named object is destroyed and the pooled one is
        // deactivated.
        Run("wait 0.2");
        Assert.True(one == null);
        Assert.False(pooled.gameObject.activeSelf);

        // An unknown clip name creates no object, and with effectVolume at 0 even a known clip
        // creates none.
        DCUtility.soundPop("nothing", Vector3.zero);
        SettingData.Instance.effectVolume = 0;
        DCUtility.soundPop("win", Vector3.zero);
        Assert.Null(GameObject.Find("audio-nothing"));
        Assert.Null(GameObject.Find("audio-win"));
    }
}
