using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Session;

// The rounds from the start: the sub-game FSM's calls made in the order the code implies, aiming
// by finger drags through TouchHandler and GunControl, firing at the targets in the scene.
public class RoundTests : IDisposable
{
    readonly StringWriter err = new StringWriter();
    readonly TextWriter oldErr = Console.Error;
    public RoundTests() { Console.SetError(err); }
    public void Dispose()
    {
        Console.SetError(oldErr);
        Assert.DoesNotContain("Exception", err.ToString());
    }

    static GameData G { get { return Data.gameData; } }
    static UserData U { get { return Data.userData; } }

    // Typed lines; none may fail. Returns what they printed.
    static string Do(params string[] lines)
    {
        string o = Run(lines);
        Assert.DoesNotContain("\n! ", "\n" + o);
        return o;
    }

    static string State() { return Do("fsm SubGameControl").Trim().Substring(2); }
    static Transform At(string path)
    {
        string[] p = path.Split(new[] { '/' }, 2);
        Transform t = Scenes.Find(p[0]).transform;
        return p.Length > 1 ? t.Find(p[1]) : t;
    }
    static string Text(string path) { return At(path).GetComponent<Text>().text; }
    static bool Active(string path) { return At(path).gameObject.activeInHierarchy; }
    static string F(float v) { return v.ToString("0.###", CultureInfo.InvariantCulture); }

    // The stage (earlier clears having opened it) and its game scene, as the stage button and the
    // main FSM do.
    static void Load(DCGameMode mode, int stage, string scene, int season = 0)
    {
        var stages = U.GetSeasonData(mode)[season].stageList;
        while (stages.Count <= stage) stages.Add(new StageData(mode, stages.Count, true));
        Do("stage " + mode + " " + season + " " + stage, "load " + scene);
        Assert.Equal("ready", State());
    }

    // World size of one screen pixel on the UI camera's near plane, where TouchHandler puts touches.
    static float Pixel()
    {
        Camera ui = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
        return ui.ScreenToWorldPoint(new Vector3(1, 0, ui.nearClipPlane)).x - ui.ScreenToWorldPoint(new Vector3(0, 0, ui.nearClipPlane)).x;
    }

    static float Wrap(float a) { return a > 180f ? a - 360f : a; }

    // Rifle: the finger's offset from where it went down turns the gun. Press, drag so the scope's
    // line of sight settles on point (or keep still), release after 1.5 s.
    static void RifleShot(Vector3? point, params string[] onPress)
    {
        Transform gun = G.current1stCharObj.transform, scope = G.scopeCam.transform;
        float gain = 0.1f / (Pixel() * GunControl.Instance.angularSpeed / 60f * SettingData.Instance.sensitive);
        Do("press 640 360");
        Do(onPress);
        for (int i = 0; i < 90; i++)
        {
            Vector3 d = (point ?? scope.position + scope.forward) - scope.position;
            float ex = -Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg - Wrap(gun.localEulerAngles.x);
            float ey = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg - Wrap(gun.localEulerAngles.y);
            Do("drag " + F(640 + ey * gain) + " " + F(360 - ex * gain));
        }
        Do("release");
    }

    // Where the crosshair must stand for the line from the main camera through it to meet world.
    static Vector2 Sight(Vector3 world)
    {
        Transform cam = G.mainCam.transform, plane = G.currentAimpoint1.parent;
        Vector3 d = world - cam.position;
        float t = Vector3.Dot(plane.position - cam.position, plane.forward) / Vector3.Dot(d, plane.forward);
        Vector3 p = plane.InverseTransformDirection(cam.position + d * t - plane.position) / plane.lossyScale.x;
        return new Vector2(p.x, p.y);
    }

    // Crosshair styles: GunControl eases the crosshair towards where it was last sent (the centre
    // when aiming starts) plus the finger's offset, scaled. Press, drag so it follows target,
    // release when ready(seconds, crosshair, wanted) says so.
    static Vector2 sightBase;
    static void SightShot(Func<Vector3> target, Func<float, Vector2, Vector2, bool> ready, bool fromCentre, params string[] onPress)
    {
        if (fromCentre) sightBase = Vector2.zero;
        float c = Pixel() * GunControl.Instance.shotgunSpeed * SettingData.Instance.sensitive;
        RectTransform sight = (RectTransform)G.currentAimpoint1;
        Do("press 640 360");
        Do(onPress);
        // It moves a sixth of the way each frame, a frame after the finger, plus its sway (taken as
        // last frame's); the target is led by its motion.
        const float k = 1f / 6f;
        Vector2 T = sightBase, T1 = T, prevD = Sight(target()), prevX = sight.anchoredPosition, b = Vector2.zero;
        for (int i = 0; i < 2400; i++)
        {
            Vector2 D = Sight(target()), x = sight.anchoredPosition;
            if (i > 0) b = x - prevX - k * (T1 - prevX);
            if (ready(i / 60f, x, D)) break;
            Vector2 x1 = x + k * (T - x) + b;
            T1 = T;
            T = x1 + (D + (D - prevD) * 2f - x1 - b) / k;
            prevD = D;
            prevX = x;
            Vector2 f = new Vector2(640, 360) + (T - sightBase) / c;
            Do("drag " + F(f.x) + " " + F(f.y));
        }
        sightBase = T;
        Do("release");
    }

    static bool OnTarget(float t, Vector2 x, Vector2 d) { return t > 0.6f && (x - d).magnitude < 1f; }

    // A rifle or pistol shot as the FSM runs it: shot info, target start, aim, fire, result.
    static void PaperShot(Action aimAndFire, string result = "DataClass ShotResult")
    {
        Do("SubGameControl GameShotInfo", "GameObjectProvider StartupObject scopeAim", "SubGameControl TargetAirSTART", "fsm SubGameControl state aim-ready");
        aimAndFire();
        Assert.Equal("shot", State());
        Do("SubGameControl TargetAirSHOT", "SubGameControl GameShotResult", result, "SubGameControl TargetAirNEXT", "SubGameControl GameReload", "wait 0.5");
    }

    // End of a qualify: the result, won or lost, and the result panel.
    static void QualifyEnd(bool win)
    {
        Assert.Equal("= 1\n", Do("DataClass QualifyShotCondition"));
        Do("DataClass GameQualifyEnd");
        Assert.Equal(win ? 1 : 0, Data.WinLoseCondition());
        Do(win ? "SubGameControl GameWin" : "SubGameControl GameLose", "fsm SubGameControl state qualifyResult", "GameObjectProvider StartupObject result");
    }

    [Fact]
    public void AirRifleQualify()
    {
        BootToMenu();
        Load(DCGameMode.AirGun, 0, "airgun");
        int coin = U.Coin;
        StageData stage = G.currentStageData;
        int spec = stage.missionList[1].missionValue;
        Do("SubGameControl QualifyStart", "DataClass GameQualifyStart", "GameObjectProvider StartupObject scoreboard");
        Transform face = G.currentTargetObj[1].transform;
        float ring = face.GetComponent<TargetScore>().ringWidth * face.lossyScale.x;
        // A tap (let go within half a second) reloads instead of firing.
        Do("SubGameControl GameShotInfo", "fsm SubGameControl state aim-ready", "press 640 360", "release");
        Assert.Equal("reload", State());
        Do("fsm SubGameControl state aim-ready", "reloadBtn ButtonAct");
        Assert.Equal("reload", State());
        Assert.Equal(0, G.scoreboardList[0].shotCount);
        // Five at the centre, the last in the middle of the ring that scores the mission's value.
        for (int shot = 0; shot < 6; shot++)
        {
            Vector3 at = shot < 5 ? face.position : face.position - face.up * ring * (10.5f - spec);
            PaperShot(() => RifleShot(at, "SubGameControl GameAim", "SubGameControl CamZoomIn"));
            Do("SubGameControl CamZoomOut");
            if (shot == 0)
            {
                // A perfect shot: 10.5 and over, its effect shown, the bullseye mission cleared.
                Assert.True(G.lastPlayerScore >= 10.5f, "centre scored " + G.lastPlayerScore);
                Assert.True(Active("perfectShot"));
                Assert.True(stage.missionClearFlag[0]);
                Assert.Equal("Mission Clear <color=red>(1)</color>", Text("Toaster/message/text"));
                Assert.Equal("= 0\n", Do("DataClass QualifyShotCondition"));
            }
        }
        Assert.Equal(spec, Mathf.Floor(G.lastPlayerScore));
        for (int i = 0; i < 6; i++)
        {
            Text t = Find<Text>("score" + i);
            Assert.Equal(i < 5 ? "10" : spec.ToString(), t.text);
            Assert.Equal(i < 5 ? Color.yellow : Color.white, t.color);
        }
        Assert.True(stage.missionClearFlag[1] && Active("scoreboard/spec/spec5"));
        Assert.False(stage.missionClearFlag[2]);
        Assert.Equal((50 + spec) + "<color=yellow><size=30>/48</size></color>", Text("scoreboard/totalScoreText"));

        QualifyEnd(true);
        Assert.Equal(coin + 50, U.Coin);
        Assert.True(G.currentSeasonData.stageList[1].isPlayable);
        Assert.Equal((50 + spec) + "<size=72><color=yellow>/48</color></size>", Text("result/scoreResultText"));
        Assert.Equal("Qualified!", Text("result/resultText"));
        Assert.Equal("50", Text("result/rewardText"));
        Assert.True(Active("result/nextBtnObj") && Active("result/newRecordMarkObj"));

        // The next start reads the save back.
        Restart();
        StageData saved = U.GetSeasonData(DCGameMode.AirGun)[0].stageList[0];
        Assert.Equal(coin + 50, U.Coin);
        Assert.Equal(50 + spec, saved.maxScore);
        Assert.True(saved.missionClearFlag[0] && U.GetSeasonData(DCGameMode.AirGun)[0].stageList[1].isPlayable);
    }

    [Fact]
    public void AirPistolQualify()
    {
        BootToMenu();
        Load(DCGameMode.AirPistol, 2, "airpistol");
        Assert.Null(G.zoomCam);
        int coin = U.Coin;
        Do("SubGameControl QualifyStart", "DataClass GameQualifyStart", "GameObjectProvider StartupObject scoreboard");
        Transform face = G.currentTargetObj[1].transform;
        // Stage x2: the target bobs up and down while it is shot at.
        float y = face.position.y;
        bool moved = false;
        for (int shot = 0; shot < 6; shot++)
        {
            // The last is held on: the scope's time runs out and fires it; letting go then does nothing.
            PaperShot(() => SightShot(() => face.position, (t, x, d) => (moved |= face.position.y != y) & (shot < 5 ? OnTarget(t, x, d) : t > 7f), true, "SubGameControl GameAim"));
            Assert.True(G.lastPlayerScore >= 10f, "shot " + shot + " scored " + G.lastPlayerScore);
        }
        Assert.True(moved);
        Assert.Equal(6, G.scoreboardList[0].shotCount);
        Assert.Equal(1, Find<DCTabSelect>("infoTab").currentTab);
    }

    // Aims at a clay slot (off degrees above it) and fires when on it.
    static void ClayShot(int slot, float off, bool fromCentre, params string[] onPress)
    {
        Transform cam = G.mainCam.transform;
        Func<GameObject> clay = () => G.currentTargetObj[slot] != null && G.currentTargetObj[slot].GetComponent<TargetClayMove>() ? G.currentTargetObj[slot] : null;
        SightShot(() =>
        {
            if (clay() == null) return G.currentTargetObj[0] != null ? G.currentTargetObj[0].transform.position : Vector3.forward * 20f;
            Vector3 p = clay().transform.position, d = p - cam.position;
            return p + Vector3.Cross(Vector3.Cross(d, Vector3.up), d).normalized * d.magnitude * Mathf.Tan(off * Mathf.Deg2Rad);
        }, (t, x, d) => clay() != null && OnTarget(t, x, d), fromCentre, onPress);
    }

    [Fact]
    public void ShotgunQualify()
    {
        BootToMenu();
        Load(DCGameMode.ShotGun, 0, "shotgun");
        int coin = U.Coin;
        Do("SubGameControl QualifyStart", "DataClass GameQualifyStart", "GameObjectProvider StartupObject scoreboard");
        for (int pair = 0; pair < 6; pair++)
        {
            // A press starts the pair: two clays from one pad, one shot at each.
            Do("SubGameControl GameShotInfo", "DataClass ResetNoHitCount", "fsm SubGameControl state aim-ready");
            ClayShot(0, pair == 1 ? 1.5f : 0f, true, "SubGameControl GameAim", "SubGameControl GameClayFire 2");
            Assert.Equal("shot", State());
            // A direct hit scores 2, one within the cone around the aim 1; the clay breaks.
            Assert.Equal(pair == 1 ? 1f : 2f, G.lastPlayerScore);
            Assert.Null(G.currentTargetObj[0]);
            Do("SubGameControl GameShotgunShotResult", "DataClass ShotResult", "fsm SubGameControl state clayShooting2");
            if (pair == 2)
            {
                // Not shot at: it comes down and times out as a miss.
                GameObject left = G.currentTargetObj[1];
                Do("wait 4");
                Assert.True(left == null && G.currentTargetObj[1] == null);
                Assert.Equal(new[] { 0f, 1 }, new[] { G.scoreboardList[0].scoreList.Last(), G.noHitCount });
            }
            else ClayShot(1, 0f, false);
            Do("SubGameControl GameShotgunShotResult", "DataClass ShotResult");
            if (pair < 5) Assert.Equal("= 0\n", Do("DataClass QualifyShotCondition"));
        }
        Color[] marks = Enumerable.Range(0, 12).Select(i => Find<Image>("mark" + i).color).ToArray();
        Assert.Equal(new[] { Color.white, Color.red }, new[] { marks[2], marks[5] });
        Assert.Equal(10, marks.Count(m => m == Color.yellow));
        Assert.Equal("11<color=yellow><size=30>/12</size></color>", Text("scoreboard/totalScoreText"));

        // 11 of 12: below the season's target, nothing paid, nothing opened.
        QualifyEnd(false);
        Assert.Equal(coin, U.Coin);
        Assert.Single(G.currentSeasonData.stageList);
        Assert.Equal("Not qualified", Text("result/resultText"));
        Assert.Equal("0", Text("result/rewardText"));
        Assert.False(Active("result/nextBtnObj"));

        // A clay still off screen, beside its pad, gets an arrow at that edge until it flies in.
        ClayIndicator arrows = Find<ClayIndicator>("clayIndicator");
        Do("TargetLauncher InitTarget", "TargetLauncher StartFire 1", "wait 0.6");
        Assert.True(arrows.indicator[0].gameObject.activeSelf);
        Assert.Equal(-640f, arrows.indicator[0].anchoredPosition.x);
        Do("wait 1");
        Assert.False(arrows.indicator[0].gameObject.activeSelf);
    }

    // Aims at the first target up (waiting for one), or at a miss point, and fires when on it.
    static TargetBonusControl BonusShot(bool hit, bool fromCentre, params string[] onPress)
    {
        TargetBonusControl aim = null;
        Func<TargetBonusControl> up = () => aim != null && aim.IsActiveTarget() ? aim : aim = TargetBonusClusterControl.Instance.targetBonus.FirstOrDefault(b => b.IsActiveTarget());
        SightShot(() => !hit ? new Vector3(0, 5f, 12f) : up() != null ? up().body.transform.position : new Vector3(0, 1.6f, 12f),
            (t, x, d) => (!hit || up() != null && up().body.activeSelf) && OnTarget(t, x, d), fromCentre, onPress);
        Assert.Equal("shot", State());
        return aim;
    }

    [Fact]
    public void BonusRound()
    {
        BootToMenu();
        int coin = U.Coin;
        for (int run = 1; run <= 2; run++)
        {
            Load(DCGameMode.AirGun, 3, "bonus");
            Do("SubGameControl BonusStart", "DataClass GameBonusStart", "GameObjectProvider StartupObject scoreboard", "GameObjectProvider StartupObject bonusTime",
                "SubGameControl GameShotInfo", "fsm SubGameControl state aim-ready");
            Assert.Equal(run, G.currentStageData.tryNum);
            Assert.StartsWith("29.", Text("bonusTime/timeText"));
            bool end = false;
            // The first try hits twice, then misses until no heart is left; the second hits once
            // and lets the 30 s run out.
            for (int shot = 0; !end; shot++)
            {
                bool hit = shot < 3 - run;
                if (run == 2 && !hit)
                {
                    Do("wait 30");
                    Assert.Equal("timeover", State());
                    break;
                }
                TargetBonusControl t = BonusShot(hit, shot == 0, shot == 0 ? new[] { "SubGameControl GameBonusAim", "SubGameControl BonusTargetStart" } : new string[0]);
                if (hit) Assert.False(t.IsActiveTarget() || t.body.activeSelf);
                Assert.Equal(hit ? 1f : 0f, G.lastPlayerScore);
                Do("DataClass BonusShotResult");
                end = Data.BonusShotCondition() == 1;
                Assert.Equal(end, G.bonusGameHeart == 0);
                if (!end) Do("fsm SubGameControl state aim");
            }
            Assert.Equal(run == 1 ? 0 : 3, Scenes.Find("scoreboard").GetComponent<ScoreboardBonus>().lifeHeartObj.Count(h => h.activeSelf));
            Assert.Equal((3 - run).ToString(), Text("scoreboard/totalScoreText"));
            int before = U.Coin;
            Do("SubGameControl BonusTargetEnd", "DataClass GameBonusEnd", "fsm SubGameControl state bonusResult", "GameObjectProvider StartupObject resultBonus");
            // 10 a point on the first try, 5 after.
            int paid = run == 1 ? 20 : 5;
            Assert.Equal(before + paid, U.Coin);
            Assert.Equal("x" + (3 - run), Text("resultBonus/scoreText"));
            Assert.Equal(paid.ToString(), Text("resultBonus/rewardText"));
            // A second later, this try's reward a point.
            Assert.Null(Scenes.Find("bonusReward(Clone)"));
            Do("wait 1");
            Assert.StartsWith((paid / (3 - run)) + " ", Text("bonusReward(Clone)/rewardText"));
            Assert.True(G.currentSeasonData.stageList[4].isPlayable);
        }
        Assert.Equal(coin + 25, U.Coin);
    }

    // One final round of the rifle against the five bots on the scoreboard list. Each block the
    // player fires two shots (aimed or kept still), the bots' two are scored as the FSM's
    // simulation does, then the lowest is out. Returns the last FinalRankCondition.
    static int Final(bool aim, Func<int, float> botShot)
    {
        Do("SubGameControl FinalStart", "DataClass GameFinalStart", "GameObjectProvider StartupObject scoreboardFinal");
        Assert.Equal(6, G.scoreboardList.Count);
        Transform face = G.currentTargetObj[1].transform;
        for (int block = 0; ; block++)
        {
            for (int shot = 0; shot < 2; shot++)
            {
                PaperShot(() => RifleShot(aim ? face.position : (Vector3?)null, "SubGameControl GameAim"), "DataClass FinalShotResult");
                Assert.Equal(shot, Data.FinalShotCondition());
            }
            // The graph waits for the rivals' shots (typed as the simulation would shoot them).
            Do("fsm SubGameControl state shotEnd");
            for (int i = 1; i < 6; i++)
                if (G.scoreboardList[i].shotCount >= 0) Do("gameData SetRivalScore " + F(botShot(i)) + " " + i, "gameData SetRivalScore " + F(botShot(i)) + " " + i);
            Assert.Equal("rank", State());
            int rank = Data.FinalRankCondition();
            Assert.Equal(block + 1, G.scoreboardList.Count(s => s.shotCount < 0));
            if (rank != 0) return rank;
            Do("DataClass GameIntermission");
        }
    }

    [Fact]
    public void FinalRound()
    {
        BootToMenu();
        int bucks = U.Bucks, coin = U.Coin;
        Load(DCGameMode.AirGun, 9, "airgun");
        // Out in the first block: no medal, nothing paid or opened, the failed panel.
        Assert.Equal(2, Final(false, i => 10.9f));
        Do("DataClass GameFinalEnd", "fsm SubGameControl state finalResult", "GameObjectProvider StartupObject resultFinalFailed");
        Assert.Equal(new[] { 0, bucks, coin, 0, 10 }, new[] { G.currentStageData.finalRank, U.Bucks, U.Coin, U.MedalScoreAirGun, G.currentSeasonData.stageList.Count });
        Assert.Equal("Final Round 1", Text("resultFinalFailed/titleText"));

        Load(DCGameMode.AirGun, 9, "airgun");
        // Aimed shots beat every bot: the last one in, gold.
        Assert.Equal(1, Final(true, i => 8f + i * 0.1f));
        // The first out: the lowest bot, its two shots, in red.
        Text first = Find<ScoreboardAirgunFinal>("scoreboardFinal").scoreText[1];
        Assert.Equal(new object[] { "16.2", Color.red }, new object[] { first.text, first.color });
        Do("DataClass GameFinalEnd", "fsm SubGameControl state finalResult", "GameObjectProvider StartupObject resultFinal");
        Assert.Equal(3, G.currentStageData.finalRank);
        // The result lists the ranking: the player first, the first out last and in red.
        Assert.Equal(new[] { G.playerData.name, G.GetTotalScore().ToString("0.0") }, new[] { Text("rankList(Clone)/slot/slot0/nameText"), Text("rankList(Clone)/slot/slot0/scoreText") });
        Assert.Equal(new object[] { "16.2", Color.red }, new object[] { Text("rankList(Clone)/slot/slot5/scoreText"), At("rankList(Clone)/slot/slot5/scoreText").GetComponent<Text>().color });
        Assert.Equal(new[] { bucks + 10, coin, 3 }, new[] { U.Bucks, U.Coin, U.MedalScoreAirGun });
        Assert.True(G.currentSeasonData.stageList[10].isPlayable);
        Assert.Equal(G.GetTotalScore().ToString("0.0"), Text("rank0"));
        Assert.Equal("+3", Text("medalScoreText"));
        Assert.True(Active("resultFinal/nextBtn") && Find<DCTab>("medalTab").currentTab == 0);

        // The season's last stage: two bots stay ahead, the player is out of the last three:
        // bronze, the rank reward, and the next season opens.
        Load(DCGameMode.AirGun, 99, "airgun");
        Assert.Equal(1, Final(false, i => i < 3 ? 10.9f : 5f));
        Do("DataClass GameFinalEnd", "fsm SubGameControl state finalResult", "GameObjectProvider StartupObject resultFinal");
        Assert.Equal(new[] { 1, bucks + 10, coin + 100, 4 }, new[] { G.currentStageData.finalRank, U.Bucks, U.Coin, U.MedalScoreAirGun });
        Assert.True(U.GetSeasonData(DCGameMode.AirGun)[1].isPlayable);
        Assert.Equal("+1", Text("medalScoreText"));
        Assert.Equal(2, Find<DCTab>("medalTab").currentTab);
        Assert.False(Active("resultFinal/nextBtn"));

        // The mode's last season won: no season after it.
        Load(DCGameMode.AirGun, 99, "airgun", 1);
        Assert.Equal(1, Final(false, i => i < 3 ? 10.9f : 5f));
        Do("DataClass GameFinalEnd");
        Assert.Equal(2, U.GetSeasonData(DCGameMode.AirGun).Count);
    }

    [Fact]
    public void Pause()
    {
        BootToMenu();
        Load(DCGameMode.AirGun, 3, "bonus");
        Do("SubGameControl BonusStart", "DataClass GameBonusStart", "fsm SubGameControl state aim");
        // Opens, the round's time and sound stopped; a second call without toggle keeps it; the back key closes it.
        Do("SubGameControl PopInGamePause");
        Assert.True(Active("gamePause"));
        Assert.Equal(new[] { 0f, 0f }, new[] { Time.timeScale, AudioListener.volume });
        Assert.Equal(1, Find<DCTab>("pauseInfoTab").currentTab);
        Do("SubGameControl PopInGamePause");
        Assert.True(Active("gamePause"));
        Do("back");
        Assert.False(Active("gamePause"));
        Assert.Equal(new[] { 1f, 1f }, new[] { Time.timeScale, AudioListener.volume });
        // Back from the background mid-round it opens.
        Do("background", "foreground");
        Assert.True(Active("gamePause"));
        Do("SubGameControl PopInGamePause true");
        // Refused once the round shows its result.
        foreach (string s in new[] { "bonusResult", "finalResult" })
        {
            Do("fsm SubGameControl state " + s, "SubGameControl PopInGamePause");
            Assert.False(Active("gamePause"));
        }
        // Back after the round's end: nothing; in a private versus game, the no-connection dialog.
        Do("fsm SubGameControl state aim", "DataClass GameBonusEnd", "foreground");
        Assert.False(Active("gamePause"));
        G.gameType = GameData.GameType.vsGame;
        Do("foreground");
        Assert.Equal("No network connection.", Session.Active<Dialogue>().messageText.text);

        // A rifle shot held on while paused: the scope's clock stands still and nothing fires.
        Load(DCGameMode.AirGun, 0, "airgun");
        Do("SubGameControl QualifyStart", "DataClass GameQualifyStart", "SubGameControl GameShotInfo", "GameObjectProvider StartupObject scopeAim",
            "SubGameControl TargetAirSTART", "fsm SubGameControl state aim-ready", "press 640 360", "SubGameControl GameAim", "SubGameControl PopInGamePause", "wait 8");
        Assert.Equal("aim", State());
        Do("SubGameControl PopInGamePause true", "wait 6");
        Assert.Equal("shot", State());
    }
}
