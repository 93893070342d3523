/*
 * Boots the game through Session and drives options, language and flag pickers, help pages,
 * sign-in, cloud save and leaving, mostly with Run commands of the form "object Method argument",
 * then checks results on the UI objects, SettingData, PlayerPrefs and the game services. Settings
 * are shown to be saved by reading them back after Restart and a fresh start from LoadSceneUI. The
 * daily reset test answers the time request itself with an HttpListener on a free local port,
 * reached through EngineHost.UrlRedirects, which is removed again in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using static Session;

// Options, sign-in and cloud save, boards, the daily reset by network time, leaving.
public class OptionTests
{
    /// <summary>
    /// Re-read on every use, so it follows whatever instance exists after Restart.
    /// </summary>
    static GameObjectProvider Gop { get { return GameObjectProvider.Instance; } }

    [Fact]
    public void OptionsToggleSoundAndMusicSetSensitivity_SavedOnCloseAndReadOnNextStart()
    {
        BootToMenu();
        OptionUI opt = Find<OptionUI>("option");
        Run("bottomMenu ButtonAct_ToggleObject option");
        Assert.True(opt.soundStateMark.activeSelf);
        Assert.Equal("Ver " + Application.version, Find<AppVersionUI>("version").versionText.text);
        Assert.Contains("option/langaugeNameText: English", Run("texts"));

        Run("option ButtonAct_Effect", "option ButtonAct_Music");
        // OnSensitiveChange is run by hand after the value is set; the label rounds 1.46 to one
        // decimal, (1.5), while the setting keeps 1.46.
        opt.sensitiveSlider.value = 1.46f;
        Run("option OnSensitiveChange", "wait 0.1");
        Assert.False(opt.soundStateMark.activeSelf);
        Assert.False(opt.musicStateMark.activeSelf);
        Assert.Equal(0f, GameObject.Find("MusicManager").GetComponent<AudioSource>().volume);
        Assert.Equal("Sensitivity <color=yellow>(1.5)</color>", opt.sensitiveText.text);
        // The pref still reads 1 with effects off, as settings reach PlayerPrefs only when the
        // panel closes; Restart below shows they did.
        Assert.Equal(1f, PlayerPrefs.GetFloat("effectVolume", 1f));
        Run("bottomMenu ButtonAct_ToggleObject option", "wait 0.5");
        Assert.False(opt.gameObject.activeSelf);

        Restart();
        Assert.Equal(0f, SettingData.Instance.effectVolume);
        Assert.Equal(0f, SettingData.Instance.musicVolume);
        Assert.Equal(1.46f, SettingData.Instance.sensitive, 3);
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Gop.StartupObject("option");
        Assert.False(Find<OptionUI>("option").soundStateMark.activeSelf);
        Assert.Equal(1.46f, Find<OptionUI>("option").sensitiveSlider.value, 3);
        // Toggling effects from the saved off state turns them back on at full volume, 1.
        Run("option ButtonAct_Effect");
        Assert.Equal(1f, SettingData.Instance.effectVolume);
    }

    [Fact]
    public void LanguagePickerSwitchesTexts_SavedLanguageUsedAtStart()
    {
        BootToMenu();
        LanSelectUI lan = Find<LanSelectUI>("lanSelect");
        Gop.StartupObject("option");
        Gop.StartupObject("lanSelect");
        Run("lanSelect ButtonAct_Select korean");
        Assert.Equal("korean", Localization.language);
        string texts = Run("texts");
        Assert.Contains("titleMenu/airgun/name: 공기소총", texts);
        Assert.Contains("option/langaugeNameText: 한국어", texts);
        Assert.Equal("noSuchKey", Localization.Get("noSuchKey")); // a missing key shows itself
        // The chosen entry, Korean at index 1, is drawn white, and entry 0 is dimmed to alpha 0.3.
        Assert.Equal(Color.white, lan.lanEntity[1].bgImage.color);
        Assert.Equal(0.3f, lan.lanEntity[0].bgImage.color.a, 3);
        Gop.QuitObject("lanSelect");

        Restart();
        // The start scene after Restart already shows Korean, so the saved language is applied
        // before the menu loads.
        Assert.Contains("startBtn/text: 시작", Run("texts"));
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.Contains("titleMenu/shotgun/seasonNumText: 시즌 1", Run("texts"));
        // The menu's other-games icon: Japanese only in Japanese.
        OtherGamesUI other = Find<OtherGamesUI>("otherGames");
        Assert.True(other.htowerGlobalIconObj.activeSelf && !other.htowerJpnIconObj.activeSelf);
        Gop.StartupObject("lanSelect");
        Run("lanSelect ButtonAct_Select japanese");
        Gop.QuitObject("lanSelect");
        Restart();
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        other = Find<OtherGamesUI>("otherGames");
        Assert.True(other.htowerJpnIconObj.activeSelf && !other.htowerGlobalIconObj.activeSelf);
        // Localization.language is static and outlives this test, so it is put back to english for
        // the tests after it.
        Localization.language = "english";
    }

    [Fact]
    public void FlagPickerSavesTheFlagAndShowsItAgain()
    {
        BootToMenu();
        FlagSelectUI flags = Find<FlagSelectUI>("flagSelect");
        Gop.StartupObject("flagSelect");
        // With no flag chosen yet, entry 0 is the selected one and shows "-".
        Assert.True(flags.flagSelect[0].selectBg.activeSelf);
        Assert.Equal("-", flags.flagSelect[0].flagText.text);
        string code = ((FlagCodeEnum)5).ToString();
        // Entry 5 shows FlagCodeEnum value 5's name in capitals, while SettingData stores the name
        // as the enum spells it.
        Assert.Equal(code.ToUpper(), flags.flagSelect[5].flagText.text);
        flags.flagSelect[5].ButtonAct_select();
        Assert.Equal(code, SettingData.Instance.nationFlagCode);
        Assert.False(flags.flagSelect[0].selectBg.activeSelf);
        Assert.True(flags.flagSelect[5].selectBg.activeSelf);
        Gop.QuitObject("flagSelect");

        Restart();
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        // After the fresh start the saved code reaches the player data, and the picker marks entry
        // 5 again.
        Assert.Equal(code, Data.gameData.playerData.flagCode);
        flags = Find<FlagSelectUI>("flagSelect");
        Gop.StartupObject("flagSelect");
        Assert.True(flags.flagSelect[5].selectBg.activeSelf);
        Assert.False(flags.flagSelect[0].selectBg.activeSelf);
    }

    [Fact]
    public void HelpPagesWrapAroundBothWays()
    {
        BootToMenu();
        HelpPage help = Find<HelpPage>("help");
        Gop.StartupObject("help");
        string Page() { return help.pageText.text; }
        Assert.Equal("<color=yellow>1</color><size=32> / 4</size>", Page());
        // Prev on page 1 wraps to page 4: pageTab's child 3 (zero-based) is shown, child 0 hidden,
        // and the pop animation plays.
        Run("help ButtonAct_Prev");
        Assert.Equal("<color=yellow>4</color><size=32> / 4</size>", Page());
        Assert.True(help.pageTab.transform.GetChild(3).gameObject.activeSelf);
        Assert.False(help.pageTab.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(help.pageAnim.GetCurrentAnimatorStateInfo(0).IsName("pop"));
        // Two Nexts from page 4 wrap to 1, then reach 2.
        Run("help ButtonAct_Next", "help ButtonAct_Next");
        Assert.Equal("<color=yellow>2</color><size=32> / 4</size>", Page());
    }

    [Fact]
    public void SignOutAndInFromOptions_SocialLoginKept_BoardsNeedSignIn()
    {
        BootToMenu();
        PlayServiceUI ps = Find<PlayServiceUI>("playService");
        Gop.StartupObject("option");
        // Child 0 of loginSelect is the signed-in view and child 1 the signed-out one, as the
        // asserts around the logout show.
        Assert.True(ps.loginSelect.transform.GetChild(0).gameObject.activeSelf);
        Run("playService ButtonAct_Logout");
        Assert.False(GameServiceManager.Instance.IsAuthenticated());
        Assert.True(ps.loginSelect.transform.GetChild(1).gameObject.activeSelf);
        Run("playService ButtonAct_Leaderboard");
        Assert.Equal("Please sign in first.", ToasterMessage.Instance.messageText.text);

        Restart();
        // Signing out is remembered: socialLogin is 1 after Restart, the start stays signed out
        // with a Guest_ id, and signing in stores 0.
        Assert.Equal(1, SettingData.Instance.socialLogin);
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.False(GameServiceManager.Instance.IsAuthenticated());
        Assert.StartsWith("Guest_", Data.gameData.playerData.id);
        Gop.StartupObject("option");
        Run("playService ButtonAct_LogIn");
        Assert.True(GameServiceManager.Instance.IsAuthenticated());
        Assert.Equal(0, PlayerPrefs.GetInt("socialLogin", -1));
        ps = Find<PlayServiceUI>("playService");
        Assert.True(ps.loginSelect.transform.GetChild(0).gameObject.activeSelf);
        // Signed in, the board button opens the Play Games leaderboard, seen in the log instead of
        // the toast.
        Assert.Contains("Play Games leaderboard UI: ", Logged(() => Run("playService ButtonAct_Leaderboard")));
        // The player's own profile, once loaded, is found in the profile cache.
        GameServiceManager.Instance.LoadUserProfile(new[] { Social.localUser.id }, p => { });
        Assert.Same(Social.localUser, GameServiceManager.Instance.GetMyLPlayerInfo());
    }

    [Fact]
    public void CloudSaveWritesTheProfile_CloudLoadReadsItBackAndSavesLocally()
    {
        BootToMenu();
        // Each cloud action asks first and option 0 confirms; with nothing saved yet the load
        // reports none and the loading screen is closed again.
        Run("playService ButtonAct_CloudLoad", "Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal("No cloud save found.", ToasterMessage.Instance.messageText.text);
        Assert.False(Scenes.Find("loading").activeSelf);
        Data.userData.Coin = 500;
        Run("playService ButtonAct_CloudSave");
        Run("Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal("Saved to the cloud.", ToasterMessage.Instance.messageText.text);
        Assert.False(Scenes.Find("loading").activeSelf);

        Data.userData.Coin = 7;
        Data.SaveUserData();
        // Starting in the shop state lets the later load show that it returns the game to title.
        Run("bottomMenu ButtonAct_SendEvent SHOP", "playService ButtonAct_CloudLoad");
        // Option 1 declines, so the local 7 coins stay.
        Run("Dialogue ButtonActSelect 1", "wait 0.5");
        Assert.Equal(7, Data.userData.Coin);
        Run("playService ButtonAct_CloudLoad", "Dialogue ButtonActSelect 0", "wait 0.5");
        Assert.Equal(500, Data.userData.Coin);
        Assert.Equal("title", GameControl.Instance.fsm.ActiveStateName);
        Assert.Contains("bottomMenu/coinNum/numLabel: 500", Run("texts")); // the menu built again from it
        // 500 after Restart shows the loaded profile was also written to local save.
        Restart();
        Assert.Equal(500, Data.userData.Coin);

        // Damaged data read from the cloud is refused and changes nothing.
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        // Three bytes that are no saved profile arrive with a Success status, so the refusal has
        // to come from reading the data itself.
        GameServiceManager.Instance.OnSavedGameLoaded(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success, new byte[] { 1, 2, 3 });
        Assert.Equal("Cloud load failed.", ToasterMessage.Instance.messageText.text);
        Assert.Equal(500, Data.userData.Coin);

        // Signed out, neither runs.
        Run("playService ButtonAct_Logout", "playService ButtonAct_CloudLoad");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Dialogue>());
        Assert.Equal("Please sign in first.", ToasterMessage.Instance.messageText.text);
    }

    [Fact]
    public void RoundEndReportsScoreAndAchievementOnlyWhenSignedIn()
    {
        BootToMenu();
        long score = -1;
        // A missing PlayerScore reads as 0, so 0 below means nothing was reported.
        Action board = () => GameServiceManager.Instance.LoadRankFromLeaderboard("LEADERBOARD_AIR_RIFLE_ID", (r, d) => score = d.PlayerScore?.value ?? 0);
        Action<int, float> round = (shots, ring) =>
        {
            Data.GameQualifyStart();
            for (int i = 0; i < shots; i++) Data.gameData.SetPlayerScore(ring);
            Data.GameQualifyEnd();
        };
        // Signed out, a round's best score is not reported; signed in, a better one is.
        Run("playService ButtonAct_Logout", "stage AirGun 0 0");
        round(5, 10f);
        Run("playService ButtonAct_LogIn");
        board();
        Assert.Equal(0, score);
        // Six shots of 10.5 count 10 each, 60 points sent as 600; the earlier 5 x 10 round, played
        // signed out, never reached the board.
        round(6, 10.5f);
        board();
        Assert.Equal(600, score); // whole rings in a qualify round (10.5 counts 10), sent times 10
        bool done = false;
        Social.LoadAchievements(a => done = a.Any(x => x.id == "ACHIEVEMENT_AIR_RIFLE_STAR_ID" && x.completed));
        Assert.True(done);
    }

    [Fact]
    public void DailyResetUsesDeviceClockOffline_ServerTimeWhenRedirected_NewDayOnce()
    {
        BootToMenu();
        DataClass data = Data;
        // Expected offset from the device clock: local time minus PDT taken as UTC-7, e.g. at
        // UTC+9 Now - (UtcNow - 7 h) = 16 h.
        TimeSpan device = DateTime.Now - TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddHours(-7));
        Assert.True(NTPTime.Instance.isReady);
        Assert.True(Math.Abs((data.timeDiffToPDT - device).TotalSeconds) < 5);
        // The last attendance date is stored as the OLE Automation date of the PDT day.
        Assert.Equal((DateTime.Now - data.timeDiffToPDT).Date.ToOADate(), data.userData.lastAttendanceDatePDT);
        Assert.False(data.CheckDayPass()); // the menu's start took today's

        // A time server on this machine, two days ahead (microseconds since 1970, as the reply gives them).
        DateTime server = DateTime.UtcNow.AddDays(2);
        // Whole milliseconds since 1970 times 1000, so the last three digits of the microseconds
        // are always zero.
        long micro = (long)(server - new DateTime(1970, 1, 1)).TotalMilliseconds * 1000;
        // Binding port 0 lets the system pick a free port; the probe is stopped again so
        // HttpListener can take that port.
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (var http = new HttpListener())
        {
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            string asked = null, reply = "<timestamp delay=\"0\"/>";
            // Each call serves one request in the background, recording its path and answering
            // with whatever reply holds when that request arrives.
            Action answer = () => http.GetContextAsync().ContinueWith(t =>
            {
                asked = t.Result.Request.Url.PathAndQuery;
                byte[] body = Encoding.UTF8.GetBytes(reply);
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            EngineHost.UrlRedirects["nist.time.gov"] = "http://127.0.0.1:" + port;
            try
            {
                // A reply without its time: ready at once on the device clock, no caller kept waiting.
                answer();
                data.UpdateDiffToPDTTime();
                // Up to 400 frames with 16 ms sleeps, about 6.4 s, stopping as soon as NTPTime is
                // ready.
                for (int i = 0; i < 400 && !NTPTime.Instance.isReady; i++) { Thread.Sleep(16); EngineHost.Frame(); }
                Assert.True(NTPTime.Instance.isReady);
                Assert.True(Math.Abs((data.timeDiffToPDT - device).TotalSeconds) < 5);
                reply = "<timestamp time=\"" + micro + "\" delay=\"0\"/>";
                answer();
                data.UpdateDiffToPDTTime();
                // With a time in the reply, readiness now waits on the request, so it is false
                // straight after the call.
                Assert.False(NTPTime.Instance.isReady);
                // Frames at real pace: NTPTime gives up after 5 s of frames.
                for (int i = 0; i < 400 && !NTPTime.Instance.isReady; i++) { Thread.Sleep(16); EngineHost.Frame(); }
            }
            finally { EngineHost.UrlRedirects.Remove("nist.time.gov"); }
            // asked holds the path of the last request served.
            Assert.Equal("/actualtime.cgi?lzbc=siqm9b", asked);
        }
        // PDT as UTC-7: Now minus the offset must land on the server's time moved back 7 h, within
        // 5 s.
        DateTime pdt = server.AddHours(-7);
        Assert.True(Math.Abs((DateTime.Now - data.timeDiffToPDT - pdt).TotalSeconds) < 5);
        Assert.Equal(pdt.Date.ToOADate(), data.userData.lastAttendanceDatePDT);
        Assert.True(data.CheckDayPass());
        Assert.False(data.CheckDayPass());
    }

    [Fact]
    public void LeavingAsksFirst_BackKeyQuitsTitle_SceneStartedDirectlyGoesToSceneZero()
    {
        Boot();
        Run("back");
        // Without reaching the menu, the back key quits at once, asking nothing.
        Assert.True(EngineHost.QuitRequested);

        // On the menu's title the back key asks first; a second press keeps the one dialog.
        BootToMenu();
        // Two back presses in a row, key and button, leave exactly one Quit dialog, as Single
        // would throw on two.
        Run("back", "bottomMenu ButtonAct_Back");
        Dialogue dlg = UnityEngine.Object.FindObjectsOfType<Dialogue>().Single();
        Assert.Equal("Quit the game?", dlg.messageText.text);
        // Option 1 cancels: no quit, and the exit flag is cleared so the next back asks again.
        Run("Dialogue ButtonActSelect 1", "wait 0.5");
        Assert.False(EngineHost.QuitRequested);
        Assert.False(GameControl.Instance.exitMenuIsPop);
        Run("bottomMenu ButtonAct_Back", "Dialogue ButtonActSelect 0");
        Assert.True(EngineHost.QuitRequested);

        // Scene "main" started on its own (no start scene ran): scene 0 is loaded instead.
        EngineHost.Reset(DataDir);
        Assert.False(StartFlag.isStart);
        EngineHost.LoadScene(Scenes.MenuScene);
        // Half a second is enough for it to load scene 0: LoadSceneUI is present and the menu's
        // titleMenu is not.
        EngineHost.Run(0.5f);
        Assert.True(StartFlag.isStart);
        Assert.NotNull(Scenes.Find("LoadSceneUI"));
        Assert.Null(Scenes.Find("titleMenu"));
    }
}
