using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using GooglePlayGames;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Options, sign-in and cloud save, boards, the daily reset by network time, the PlayMaker actions, leaving.
public class OptionTests
{
    static GameObjectProvider Gop { get { return GameObjectProvider.Instance; } }

    // What Debug.Log printed while the lines ran.
    static string Logged(params string[] lines)
    {
        TextWriter old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { Session.Run(lines); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    [Fact]
    public void OptionsToggleSoundAndMusicSetSensitivity_SavedOnCloseAndReadOnNextStart()
    {
        Session.BootToMenu();
        OptionUI opt = Session.Find<OptionUI>("option");
        Session.Run("bottomMenu ButtonAct_ToggleObject option");
        Assert.True(opt.soundStateMark.activeSelf);
        Assert.Equal("Ver " + Application.version, Session.Find<AppVersionUI>("version").versionText.text);
        Assert.Contains("option/langaugeNameText: English", Session.Run("texts"));

        Session.Run("option ButtonAct_Effect", "option ButtonAct_Music");
        opt.sensitiveSlider.value = 1.46f;
        Session.Run("option OnSensitiveChange", "wait 0.1");
        Assert.False(opt.soundStateMark.activeSelf);
        Assert.False(opt.musicStateMark.activeSelf);
        Assert.Equal(0f, GameObject.Find("MusicManager").GetComponent<AudioSource>().volume);
        Assert.Equal("Sensitivity <color=yellow>(1.5)</color>", opt.sensitiveText.text);
        Assert.Equal(1f, PlayerPrefs.GetFloat("effectVolume", 1f));
        Session.Run("bottomMenu ButtonAct_ToggleObject option", "wait 0.5");
        Assert.False(opt.gameObject.activeSelf);

        Session.Restart();
        Assert.Equal(0f, SettingData.Instance.effectVolume);
        Assert.Equal(0f, SettingData.Instance.musicVolume);
        Assert.Equal(1.46f, SettingData.Instance.sensitive, 3);
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Gop.StartupObject("option");
        Assert.False(Session.Find<OptionUI>("option").soundStateMark.activeSelf);
        Assert.Equal(1.46f, Session.Find<OptionUI>("option").sensitiveSlider.value, 3);
        Session.Run("option ButtonAct_Effect");
        Assert.Equal(1f, SettingData.Instance.effectVolume);
    }

    [Fact]
    public void LanguagePickerSwitchesTexts_SavedLanguageUsedAtStart()
    {
        Session.BootToMenu();
        LanSelectUI lan = Session.Find<LanSelectUI>("lanSelect");
        Gop.StartupObject("option");
        Gop.StartupObject("lanSelect");
        Session.Run("lanSelect ButtonAct_Select korean");
        Assert.Equal("korean", Localization.language);
        string texts = Session.Run("texts");
        Assert.Contains("titleMenu/airgun/name: 공기소총", texts);
        Assert.Contains("option/langaugeNameText: 한국어", texts);
        Assert.Equal(Color.white, lan.lanEntity[1].bgImage.color);
        Assert.Equal(0.3f, lan.lanEntity[0].bgImage.color.a, 3);
        Gop.QuitObject("lanSelect");

        Session.Restart();
        Assert.Contains("startBtn/text: 시작", Session.Run("texts"));
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.Contains("titleMenu/shotgun/seasonNumText: 시즌 1", Session.Run("texts"));
        Localization.language = "english";
    }

    [Fact]
    public void FlagPickerSavesTheFlagAndShowsItAgain()
    {
        Session.BootToMenu();
        FlagSelectUI flags = Session.Find<FlagSelectUI>("flagSelect");
        Gop.StartupObject("flagSelect");
        Assert.True(flags.flagSelect[0].selectBg.activeSelf);
        Assert.Equal("-", flags.flagSelect[0].flagText.text);
        string code = ((FlagCodeEnum)5).ToString();
        Assert.Equal(code.ToUpper(), flags.flagSelect[5].flagText.text);
        flags.flagSelect[5].ButtonAct_select();
        Assert.Equal(code, SettingData.Instance.nationFlagCode);
        Assert.False(flags.flagSelect[0].selectBg.activeSelf);
        Assert.True(flags.flagSelect[5].selectBg.activeSelf);
        Gop.QuitObject("flagSelect");

        Session.Restart();
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.Equal(code, Session.Data.gameData.playerData.flagCode);
        flags = Session.Find<FlagSelectUI>("flagSelect");
        Gop.StartupObject("flagSelect");
        Assert.True(flags.flagSelect[5].selectBg.activeSelf);
        Assert.False(flags.flagSelect[0].selectBg.activeSelf);
    }

    [Fact]
    public void HelpPagesWrapAroundBothWays()
    {
        Session.BootToMenu();
        HelpPage help = Session.Find<HelpPage>("help");
        Gop.StartupObject("help");
        string Page() { return help.pageText.text; }
        Assert.Equal("<color=yellow>1</color><size=32> / 4</size>", Page());
        Session.Run("help ButtonAct_Prev");
        Assert.Equal("<color=yellow>4</color><size=32> / 4</size>", Page());
        Assert.True(help.pageTab.transform.GetChild(3).gameObject.activeSelf);
        Assert.False(help.pageTab.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(help.pageAnim.GetCurrentAnimatorStateInfo(0).IsName("pop"));
        Session.Run("help ButtonAct_Next", "help ButtonAct_Next");
        Assert.Equal("<color=yellow>2</color><size=32> / 4</size>", Page());
    }

    [Fact]
    public void SignOutAndInFromOptions_SocialLoginKept_BoardsNeedSignIn()
    {
        Session.BootToMenu();
        PlayServiceUI ps = Session.Find<PlayServiceUI>("playService");
        Gop.StartupObject("option");
        Assert.True(ps.loginSelect.transform.GetChild(0).gameObject.activeSelf);
        Session.Run("playService ButtonAct_Logout");
        Assert.False(GameServiceManager.Instance.IsAuthenticated());
        Assert.True(ps.loginSelect.transform.GetChild(1).gameObject.activeSelf);
        Assert.DoesNotContain("leaderboard", Logged("playService ButtonAct_Leaderboard"));
        Assert.Equal("Please sign in first.", ToasterMessage.Instance.messageText.text);

        Session.Restart();
        Assert.Equal(1, SettingData.Instance.socialLogin);
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Gop.StartupObject("option");
        Session.Run("playService ButtonAct_LogIn");
        Assert.True(GameServiceManager.Instance.IsAuthenticated());
        Assert.Equal(0, PlayerPrefs.GetInt("socialLogin", -1));
        ps = Session.Find<PlayServiceUI>("playService");
        Assert.True(ps.loginSelect.transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("Play Games leaderboard UI: ", Logged("playService ButtonAct_Leaderboard"));
        Assert.Contains("Play Games achievements UI", Logged("playService ButtonAct_Achievement"));
    }

    [Fact]
    public void CloudSaveWritesTheProfile_CloudLoadReadsItBackAndSavesLocally()
    {
        Session.BootToMenu();
        Session.Run("playService ButtonAct_CloudLoad", "Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal("No cloud save found.", ToasterMessage.Instance.messageText.text);
        Assert.False(Scenes.Find("loading").activeSelf);
        Session.Data.userData.Coin = 500;
        Session.Run("playService ButtonAct_CloudSave");
        Session.Run("Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal("Saved to the cloud.", ToasterMessage.Instance.messageText.text);
        Assert.False(Scenes.Find("loading").activeSelf);
        Assert.Single(Directory.GetFiles(Path.Combine(Session.DataDir, "SavedGames"), "*.bin"));

        Session.Data.userData.Coin = 7;
        Session.Data.SaveUserData();
        Session.Run("bottomMenu ButtonAct_SendEvent SHOP", "playService ButtonAct_CloudLoad");
        Session.Run("Dialogue ButtonActSelect 1", "wait 0.5");
        Assert.Equal(7, Session.Data.userData.Coin);
        Session.Run("playService ButtonAct_CloudLoad", "Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal(500, Session.Data.userData.Coin);
        Assert.Equal("title", GameControl.Instance.fsm.ActiveStateName);
        Session.Restart();
        Assert.Equal(500, Session.Data.userData.Coin);

        // A damaged cloud save is refused and changes nothing.
        string bin = Directory.GetFiles(Path.Combine(Session.DataDir, "SavedGames"), "*.bin").Single();
        File.WriteAllBytes(bin, new byte[] { 1, 2, 3 });
        Session.Run("LoadSceneUI ButtonAct_Start", "wait 2", "playService ButtonAct_CloudLoad", "Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal("Cloud load failed.", ToasterMessage.Instance.messageText.text);
        Assert.Equal(500, Session.Data.userData.Coin);

        // Signed out, neither runs.
        Session.Run("playService ButtonAct_Logout", "playService ButtonAct_CloudLoad");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Dialogue>());
        Assert.Equal("Please sign in first.", ToasterMessage.Instance.messageText.text);
    }

    [Fact]
    public void RoundEndReportsScoreAndAchievement_ResultPanelsOpenTheirBoards()
    {
        Session.BootToMenu();
        // Signed out, a round's best score and unlock are not reported; signed in, a better one is.
        Session.Run("playService ButtonAct_Logout", "stage AirGun 0 0");
        Session.Data.GameQualifyStart();
        for (int i = 0; i < 5; i++) Session.Data.gameData.SetPlayerScore(10f);
        Session.Data.GameQualifyEnd();
        Assert.False(File.Exists(Path.Combine(Session.DataDir, "playgames.txt")));
        Session.Run("playService ButtonAct_LogIn");
        Session.Data.GameQualifyStart();
        for (int i = 0; i < 6; i++) Session.Data.gameData.SetPlayerScore(10.5f);
        Session.Data.GameQualifyEnd();
        long reported = -1;
        PlayGamesPlatform.Instance.LoadScores("LEADERBOARD_AIR_RIFLE_ID", GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered, 25,
            GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.Daily, d => reported = d.PlayerScore.value);
        Assert.Equal(600, reported); // whole rings in a qualify round (10.5 counts 10), sent times 10
        bool done = false;
        Social.LoadAchievements(a => done = a.Any(x => x.id == "ACHIEVEMENT_AIR_RIFLE_STAR_ID" && x.completed));
        Assert.True(done);

        Session.Run("load airgun", "wait 0.5");
        Assert.Contains("leaderboard UI YOUR_LEADERBOARD_ID_AIRGUN_SEASON:", Logged("result ButtonAct_leaderboard"));
        Assert.Contains("leaderboard UI YOUR_LEADERBOARD_ID_AIRGUN_SEASON_FINAL:", Logged("resultFinal ButtonAct_leaderboard"));
        Assert.Contains("leaderboard UI YOUR_LEADERBOARD_ID_AIRGUN_BATTLE:", Logged("resultVS ButtonAct_leaderboard"));
    }

    [Fact]
    public void DailyResetUsesDeviceClockOffline_ServerTimeWhenRedirected_NewDayOnce()
    {
        Session.BootToMenu();
        DataClass data = Session.Data;
        TimeSpan device = DateTime.Now - TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddHours(-7));
        Assert.True(NTPTime.Instance.isReady);
        Assert.True(Math.Abs((data.timeDiffToPDT - device).TotalSeconds) < 5);
        Assert.Equal((DateTime.Now - data.timeDiffToPDT).Date.ToOADate(), data.userData.lastAttendanceDatePDT);
        Assert.True(data.CheckDayPass());
        Assert.False(data.CheckDayPass());

        // A time server on this machine, two days ahead (microseconds since 1970, as the reply gives them).
        DateTime server = DateTime.UtcNow.AddDays(2);
        long micro = (long)(server - new DateTime(1970, 1, 1)).TotalMilliseconds * 1000;
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (var http = new HttpListener())
        {
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            string asked = null;
            http.GetContextAsync().ContinueWith(t =>
            {
                asked = t.Result.Request.Url.PathAndQuery;
                byte[] body = Encoding.UTF8.GetBytes("<timestamp time=\"" + micro + "\" delay=\"0\"/>");
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            EngineHost.UrlRedirects["nist.time.gov"] = "http://127.0.0.1:" + port;
            try
            {
                data.UpdateDiffToPDTTime();
                Assert.False(NTPTime.Instance.isReady);
                // Frames at real pace: NTPTime gives up after 5 s of frames.
                for (int i = 0; i < 400 && !NTPTime.Instance.isReady; i++) { Thread.Sleep(16); EngineHost.Frame(); }
            }
            finally { EngineHost.UrlRedirects.Remove("nist.time.gov"); }
            Assert.Equal("/actualtime.cgi?lzbc=siqm9b", asked);
        }
        DateTime pdt = server.AddHours(-7);
        Assert.True(Math.Abs((DateTime.Now - data.timeDiffToPDT - pdt).TotalSeconds) < 5);
        Assert.Equal(pdt.Date.ToOADate(), data.userData.lastAttendanceDatePDT);
        Assert.True(data.CheckDayPass());
        Assert.False(data.CheckDayPass());
    }

    [Fact]
    public void PlayMakerActionsSpawnCallDataClassAndSetVolume_ButtonsSendEventsAndSetVariables()
    {
        Session.BootToMenu();
        FsmGameObject spawned = new FsmGameObject(), late = new FsmGameObject();
        PlayMakerFSM fsm = new GameObject("graph").AddComponent<PlayMakerFSM>();
        FsmEvent yes = new FsmEvent("YES"), no = new FsmEvent("NO");
        fsm.Fsm.AddState("idle");
        fsm.Fsm.AddState("spawn", new PMInstance { parents = new FsmString[] { "UIAnchor" }, objs = new FsmString[] { "pointPop" }, variable = new[] { spawned } },
            new PMChangeMasterVolume { volume = 0.25f });
        fsm.Fsm.AddState("later", new PMInstanceDelay { time = 0.5f, parents = new FsmString[] { "UIAnchorOver" }, objs = new FsmString[] { "dlg" }, variable = new[] { late } },
            new PMChangeMasterVolume { actionInStateExit = true, volume = 1f });
        fsm.Fsm.AddState("test", new PMDataClassBoolTest { methodName = "IsRandomBattle", parameters = new FsmVar[0], trueEvent = yes, falseEvent = no });
        fsm.Fsm.AddState("bad", new PMDataClassBoolTest { methodName = "NoSuchMethod", parameters = new FsmVar[0], trueEvent = yes, falseEvent = no });
        fsm.Fsm.AddState("yes");
        fsm.Fsm.AddState("no");
        fsm.Fsm.AddTransition("spawn", "FINISHED", "later");
        fsm.Fsm.AddGlobalTransition("YES", "yes");
        fsm.Fsm.AddGlobalTransition("NO", "no");
        Session.Run("wait 0.1", "fsm graph state spawn");
        Assert.Equal("pointPop(Clone)", spawned.Value.name);
        Assert.Equal("UIAnchor", spawned.Value.transform.parent.name);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal("later", fsm.ActiveStateName);
        Session.Run("wait 0.3");
        Assert.Null(late.Value);
        Session.Run("wait 0.3");
        Assert.NotNull(late.Value.GetComponent<Dialogue>());
        Assert.Equal(0.25f, AudioListener.volume);
        Session.Run("fsm graph state test");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("no", fsm.ActiveStateName);
        Session.Data.gameData.isRandomBattleMode = true;
        Session.Run("fsm graph state test");
        Assert.Equal("yes", fsm.ActiveStateName);
        Session.Run("fsm graph state bad");
        Assert.Equal("bad", fsm.ActiveStateName);

        // A button that sets a string variable of a registered FSM, and one that sends the sub-game FSM an event.
        GameControl.Instance.fsm.FsmVariables.Add(new FsmString { Name = "menu", Value = "" });
        GameObject b = new GameObject("varBtn");
        PMButtonToStringVar sv = b.AddComponent<PMButtonToStringVar>();
        sv.fsmObjName = "GameControl"; sv.varName = "menu"; sv.varValue = "shop";
        b.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("shop", GameControl.Instance.fsm.FsmVariables.GetFsmString("menu").Value);
        Session.Run("stage AirGun 0 0", "load airgun", "wait 0.5");
        b = new GameObject("subBtn");
        b.AddComponent<ButtonToSubFsm>().eventName = "RELOAD";
        b.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("reload", SubGameControl.Instance.fsm.ActiveStateName);
    }

    [Fact]
    public void LeavingAsksFirst_BackKeyQuitsTitle_SceneStartedDirectlyGoesToSceneZero()
    {
        Session.Boot();
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
        EngineHost.SetKey(KeyCode.Escape, false);
        Assert.True(EngineHost.QuitRequested);

        Session.BootToMenu();
        Session.Run("bottomMenu ButtonAct_Back", "bottomMenu ButtonAct_Back");
        Dialogue dlg = UnityEngine.Object.FindObjectsOfType<Dialogue>().Single();
        Assert.Equal("Quit the game?", dlg.messageText.text);
        Session.Run("Dialogue ButtonActSelect 1", "wait 0.5");
        Assert.False(EngineHost.QuitRequested);
        Assert.False(GameControl.Instance.exitMenuIsPop);
        Session.Run("bottomMenu ButtonAct_Back", "Dialogue ButtonActSelect 0");
        Assert.True(EngineHost.QuitRequested);

        // Scene "main" started on its own (no start scene ran): scene 0 is loaded instead.
        EngineHost.Reset(Session.DataDir);
        Assert.False(StartFlag.isStart);
        EngineHost.LoadScene(Scenes.MenuScene);
        EngineHost.Run(0.5f);
        Assert.True(StartFlag.isStart);
        Assert.NotNull(Scenes.Find("LoadSceneUI"));
        Assert.Null(Scenes.Find("titleMenu"));
    }
}
