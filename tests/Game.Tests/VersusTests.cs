using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Firebase.Database;
using UnityEngine;
using Xunit;
using static Session;

// Versus play through FirebaseDBManager and the database stand-in; the rival's device is played by
// writing to the shared tree what its client would write. Random battle and the reward tiers.
public class VersusTests
{
    static object Get(string path) { return FirebaseDatabase.DefaultInstance.RootReference.Child(path).GetValueAsync().Result.Value; }

    // The rival's device writes, as typed database lines, one value at a time.
    static void Write(string path, object value)
    {
        if (value is IDictionary<string, object> map) foreach (var kv in map) Write(path + "/" + kv.Key, kv.Value);
        else Assert.Equal("", Run("db " + path + " " + (value is string ? "\"" + value + "\"" : Convert.ToString(value, CultureInfo.InvariantCulture))));
    }

    static GameData Gd { get { return Data.gameData; } }
    static UserData Ud { get { return Data.userData; } }
    static FirebaseDBManager Db { get { return FirebaseDBManager.Instance; } }

    // The rival "host" opened an air room; this device joins it, loads its profile, and both get
    // ready in the air rifle scene. Returns the battle path.
    static string JoinMatch(Action before = null)
    {
        BootToMenu();
        Ud.Coin = AppData.Instance.matchRewardCost[0].amount;
        if (before != null) before();
        Write("/user/host", new UserInfo("Host", "", "", "kr").ToDictionary());
        Write("/room/air/room_host", new RoomInfo(false, "host", "").ToDictionary());
        Write("/battle/room/air/room_host", new BattleInfo().ToDictionary());
        Run("stage airgun 0 0", "gameTypeSelect ButtonAct_Select", "FirebaseDBManager EnterRoom", "wait 0.1",
            "FirebaseDBManager LoadUserData", "wait 0.1", "load airgun", "DataClass GameVSStart", "FirebaseDBManager BattleReady", "wait 0.1");
        return "/battle/room/air/room_host";
    }

    [Fact]
    public void Matching_AirPistolPlayersMeetAndExchangeScores()
    {
        BootToMenu();
        Ud.Coin = AppData.Instance.matchRewardCost[0].amount;
        Run("stage airpistol 0 0", "gameTypeSelect ButtonAct_Select", "FirebaseDBManager EnterRoom", "wait 0.1");
        string me = Gd.playerData.id, room = "/room/air/room_" + me, battle = "/battle" + room;
        Assert.Equal("A", Db.teamType);
        Assert.Equal(room, Db.roomName);
        Assert.Equal(false, Get(room + "/isFull"));
        Assert.Equal(Gd.playerData.name, Get("/user/" + me + "/userName"));
        Assert.Equal(0L, Get(battle + "/B/isReady"));

        // A second air-pistol player's search finds this room ...
        string found = null;
        EngineHost.RunOnLoop(() => Db.CheckRoom(r => found = r));
        Run("wait 0.1");
        Assert.Equal("room_" + me, found);
        // Called as the device's main thread calls it (no task scheduler of the loop's), the answer
        // still comes on the loop's thread.
        int thread = 0;
        Db.CheckRoom(r => thread = Environment.CurrentManagedThreadId);
        Run("wait 0.1");
        Assert.Equal(Environment.CurrentManagedThreadId, thread);
        // ... and joins it: its profile, then the room full with it as B.
        Write("/user/rival", new UserInfo("Rival", "", "", "kr").ToDictionary());
        Write(room, new RoomInfo(true, me, "rival").ToDictionary());
        Assert.Equal("rival", Db.vsPlayerID);
        Run("FirebaseDBManager LoadUserData", "wait 0.1");
        Assert.Equal("Rival", Gd.vsPlayerData.name);
        Assert.Equal("kr", Gd.vsPlayerData.flagCode);
        Assert.False(Gd.vsPlayerData.isBot);

        // In the game: ready once the rival is, then shots go both ways.
        Run("load airpistol", "DataClass GameVSStart", "FirebaseDBManager BattleReady", "wait 0.1");
        Assert.Equal(1L, Get(battle + "/A/isReady"));
        Assert.False(Gd.isVSReady);
        Write(battle + "/B/isReady", 1);
        Assert.True(Gd.isVSReady);
        Run("GameObjectProvider StartupObject scoreboardVS", "SubGameControl GameAim", "SubGameControl GameFire", "wait 0.1");
        Assert.Equal(Gd.scoreboardList[0].scoreList[0].ToString(), Get(battle + "/A/current"));
        Write(battle + "/B/current", "9.5,10.2");
        Assert.Equal(new[] { 9.5f, 10.2f }, Gd.scoreboardList[1].scoreList);
        Assert.Equal("19.7", Active<ScoreboardAirgunVS>().scoreText[1].text);
        // A device whose locale writes decimal commas still sends and reads points.
        CultureInfo old = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Run("SubGameControl GameFire", "wait 0.1");
            Write(battle + "/B/current", "9.5,10.2,9.8");
        }
        finally { CultureInfo.CurrentCulture = old; }
        string[] sent = ((string)Get(battle + "/A/current")).Split(',');
        Assert.Equal(Gd.scoreboardList[0].scoreList, sent.Select(x => float.Parse(x, CultureInfo.InvariantCulture)));
        Assert.Equal(new[] { 9.5f, 10.2f, 9.8f }, Gd.scoreboardList[1].scoreList);
    }

    [Fact]
    public void Matching_JoinsFirstOpenRoomOfItsMode_ScoresBeforeReadyWait()
    {
        // A full air room and an open shotgun room are passed over.
        string battle = JoinMatch(() =>
        {
            Write("/room/air/room_full", new RoomInfo(true, "x", "y").ToDictionary());
            Write("/room/shot/room_clay", new RoomInfo(false, "clay", "").ToDictionary());
        });
        string me = Gd.playerData.id;
        Assert.Equal("B", Db.teamType);
        Assert.Equal("/room/air/room_host", Db.roomName);
        Assert.Equal(true, Get("/room/air/room_host/isFull"));
        Assert.Equal("host", Get("/room/air/room_host/AID"));
        Assert.Equal(me, Get("/room/air/room_host/BID"));
        Assert.Equal(false, Get("/room/shot/room_clay/isFull"));
        Assert.Equal("Host", Gd.vsPlayerData.name);
        Assert.Equal(1L, Get(battle + "/B/isReady"));

        // The host's first shot lands before it is ready: held back, then applied with the next.
        Write(battle + "/A/current", "10.1");
        Assert.Empty(Gd.scoreboardList[1].scoreList);
        Write(battle + "/A/isReady", 1);
        Assert.True(Gd.isVSReady);
        Write(battle + "/A/current", "10.1,9.9");
        Assert.Equal(new[] { 10.1f, 9.9f }, Gd.scoreboardList[1].scoreList);
        // A rewrite with nothing new (a ping) adds nothing.
        Write(battle + "/A", new VSInfo("10.1,9.9", 2).ToDictionary());
        Assert.Equal(2, Gd.scoreboardList[1].shotCount);
    }

    [Fact]
    public void Matching_CreatorCleansUp_LeftoverBattleRemovedAtNextStart()
    {
        BootToMenu();
        Ud.Coin = 2 * AppData.Instance.matchRewardCost[0].amount;
        Run("stage airgun 0 0", "gameTypeSelect ButtonAct_Select", "FirebaseDBManager EnterRoom", "wait 0.1");
        string me = Gd.playerData.id, room = "/room/air/room_" + me;
        Assert.Equal(room, Ud.roomName);
        Run("FirebaseDBManager RemoveRoomPart", "wait 0.1", "FirebaseDBManager RemoveBattlePart", "wait 0.1");
        Assert.Null(Get(room));
        Assert.Null(Get("/user/" + me));
        Assert.Null(Get("/battle"));
        Assert.Equal("", Ud.roomName);
        // Removing again, the room name gone, leaves other players' battles alone.
        Write("/battle/room/air/room_other", new BattleInfo().ToDictionary());
        Run("FirebaseDBManager RemoveBattlePart", "wait 0.1");
        Assert.NotNull(Get("/battle/room/air/room_other"));

        // Killed mid-match: the saved room name makes the next start delete the battle left behind.
        Run("FirebaseDBManager EnterRoom", "wait 0.1");
        Data.SaveUserData();
        Restart();
        Write("/battle" + room, new BattleInfo().ToDictionary());
        Run("LoadSceneUI ButtonAct_Start", "wait 2");
        Assert.Null(Get("/battle"));
        Assert.Equal("", Ud.roomName);
    }

    [Fact]
    public void Timeout_SilentRivalBecomesBot_MatchGoesOn()
    {
        // No pings: after 5 seconds the simulated rival takes over.
        string battle = JoinMatch();
        Write(battle + "/A/isReady", 1);
        Run("wait 4.5");
        Assert.False(Gd.vsPlayerData.isBot);
        Assert.True(Db.pingNumber > 2);
        Assert.Equal((long)Db.pingNumber, Get(battle + "/B/isReady"));
        Run("wait 1");
        Assert.True(Gd.vsPlayerData.isBot);
        Assert.False(Gd.isVSReady);
        Assert.True(Scenes.Find("simulation-airgunRivalVS").activeSelf);
        Assert.Equal("B", Db.teamType);

        // The match goes on locally: shots stay off the database, the rival's late writes are not applied.
        Run("SubGameControl GameAim", "SubGameControl GameFire", "wait 0.1");
        Assert.Equal(1, Gd.scoreboardList[0].shotCount);
        Assert.Equal("", Get(battle + "/B/current"));
        Write(battle + "/A/current", "10.9");
        Run("gameData SetRivalScore 9.8 1");
        Assert.Equal(new[] { 9.8f }, Gd.scoreboardList[1].scoreList);

        // Pings but no shots: after 14 seconds, counted from this match's ready; a match that ended
        // normally before it leaves no time behind.
        battle = JoinMatch();
        for (int i = 1; i <= 8; i++) { Write(battle + "/A/isReady", i); Run("wait 1"); }
        Run("DataClass GameVSEnd", "FirebaseDBManager RemoveRoomPart", "FirebaseDBManager RemoveBattlePart", "wait 0.1");
        Ud.Coin = AppData.Instance.matchRewardCost[0].amount;
        Write("/room/air/room_next", new RoomInfo(false, "host", "").ToDictionary());
        battle = "/battle/room/air/room_next";
        Write(battle, new BattleInfo().ToDictionary());
        Run("FirebaseDBManager EnterRoom", "wait 0.1", "DataClass GameVSStart", "FirebaseDBManager BattleReady", "wait 0.1");
        Assert.Equal(1L, Get(battle + "/B/isReady"));
        for (int i = 1; i <= 15; i++)
        {
            Write(battle + "/A/isReady", i);
            Run("wait 1");
            Assert.Equal(i > 13, Gd.vsPlayerData.isBot);
        }
    }

    // The scene's FSM checks after each shot; returns VSShotCondition.
    static int Shots(int n)
    {
        string r = "";
        for (int i = 0; i < n; i++) r = Run("SubGameControl GameFire", "DataClass VSShotCondition");
        return int.Parse(r.Trim().Substring(2));
    }

    [Fact]
    public void VersusRound_ShootOffOnTie_WinnerPaidAndResultShown()
    {
        string battle = JoinMatch();
        Write(battle + "/A/isReady", 1);
        Run("SubGameControl GameShotInfo", "SubGameControl GameAim", "GameObjectProvider StartupObject scoreboardVS");
        Assert.Equal(0, Shots(5));
        // The top panel shows the last shot and its marker.
        Run("GameObjectProvider StartupObject vsTopState", "vsTopState UpdateUI");
        AirgunVSPTopStateUI top = Active<AirgunVSPTopStateUI>();
        Assert.Equal(Gd.lastPlayerScore.ToString("0.0"), top.scoreText.text);
        Assert.Equal(1, top.areaAnchor.childCount);
        Assert.Equal(1, Shots(1));
        float shot = Gd.scoreboardList[0].scoreList[0];
        // The graph ranks once the rival's six are in too.
        Run("fsm SubGameControl state shotEnd");
        Assert.Equal("= shotEnd", Run("fsm SubGameControl").Trim());
        Write(battle + "/A/current", string.Join(",", Enumerable.Repeat(shot, 6)));
        Assert.Equal("= rank", Run("fsm SubGameControl").Trim());
        Assert.Equal("= 0", Run("DataClass VSRankCondition").Trim());
        Assert.True(Gd.IsShootOffMode);
        Assert.True(Active<ScoreboardAirgunVS>().shootOffModeMark.activeSelf);

        // Shoot-off by twos, on top of the stacked totals.
        Run("DataClass GameVSIntermission", "GameObjectProvider StartupObject vsStep");
        Assert.Contains("SHOT", Active<VSStepUI>().shotCountText.text);
        Assert.Equal(0, Shots(1));
        Assert.Equal(1, Shots(1));
        Write(battle + "/A/current", string.Join(",", Enumerable.Repeat(shot, 6)) + ",9,9");
        Assert.Equal(2, Gd.scoreboardList[1].shotCount);
        Assert.Equal("= True", Run("DataClass IsAllPlayerShotEnd").Trim());
        Assert.Equal("= 1", Run("DataClass VSRankCondition").Trim());

        // The winner gets twice the tier's entry cost, added to the air rifle total.
        int coin = Ud.Coin;
        DCCost reward = Data.GetCurrentMatchReward();
        Assert.Equal(AppData.Instance.matchRewardCost[0].amount * 2, reward.amount);
        Run("DataClass GameVSEnd", "GameObjectProvider StartupObject resultVS");
        Assert.Equal(coin + reward.amount, Ud.Coin);
        Assert.Equal(reward.amount, Ud.airgunVSTotalReward);
        Assert.Equal(0, Ud.airpistolVSTotalReward + Ud.shotgunVSTotalReward);
        ResultVSUI result = Active<ResultVSUI>();
        Assert.Equal(Localization.Get("youWin"), result.resultText.text);
        Assert.Equal((shot * 8).ToString("0.0"), result.scoreText[0].text);
        Assert.Equal("Host", result.vsNameText.text);
        Assert.Equal(reward.amount.ToString(), result.totalMatchReward.text);
        Assert.False(result.freeAdBtn.gameObject.activeSelf);
        Restart();
        Assert.Equal(reward.amount, Ud.airgunVSTotalReward);
    }

    [Fact]
    public void VersusEnd_LoserGetsNothing()
    {
        string battle = JoinMatch();
        Write(battle + "/A/isReady", 1);
        Run("SubGameControl GameShotInfo", "SubGameControl GameAim");
        Shots(6);
        Write(battle + "/A/current", string.Join(",", Enumerable.Repeat("10.95", 6)));
        Assert.Equal("= 2", Run("DataClass VSRankCondition").Trim());
        Run("DataClass GameVSEnd", "GameObjectProvider StartupObject resultVS");
        Assert.Equal(0, Ud.Coin); // the entry paid, nothing won
        Assert.Equal(0, Ud.airgunVSTotalReward);
        ResultVSUI result = Active<ResultVSUI>();
        Assert.Equal(Localization.Get("youLose"), result.resultText.text);
        Assert.False(result.rewardAnchor.activeSelf);
        Assert.Equal(1, result.winnerSelect.selected);
        Assert.Equal("0", result.totalMatchReward.text);
    }

    [Fact]
    public void RandomBattle_EntryByCoinOrVideo_RefusedWhenShort()
    {
        BootToMenu();
        Run("bottomMenu ButtonAct_RandomBattle");
        RandomBattleInfoUI info = Active<RandomBattleInfoUI>();
        Assert.Equal("x" + AppData.Instance.randomBattleMatchReward.amount, info.matchRewardText.text);
        Assert.Equal(AppData.Instance.randomBattleCost.amount.ToString(), info.costControl.amountText.text);
        // Short of coins: the not-enough dialog, the panel closes, no battle.
        Run("RandomBattleInfoUI ButtonAct_CoinPlay");
        Assert.Null(Active<RandomBattleInfoUI>());
        Assert.StartsWith(Localization.Get("notEnoughCoin"), Active<Dialogue>().messageText.text);
        Assert.False(Gd.isRandomBattleMode);
        Assert.Equal("= title", Run("Dialogue ButtonActSelect 1", "wait 1", "fsm GameControl").Trim());

        Ud.Coin = AppData.Instance.randomBattleCost.amount + 20;
        Run("bottomMenu ButtonAct_RandomBattle");
        UnityEngine.Random.InitState(1);
        Run("RandomBattleInfoUI ButtonAct_CoinPlay");
        Assert.Equal(20, Ud.Coin);
        Assert.True(Gd.isRandomBattleMode);
        Assert.Equal(GameData.GameType.vsGame, Gd.gameType);
        Assert.Equal(DCGameMode.AirGun, Gd.selectedGameMode);
        Assert.Equal(0, Gd.selectedSeason);
        Assert.True(Gd.vsPlayerData.isBot && Gd.vsPlayerData.isAIBot);
        Assert.Null(Active<RandomBattleInfoUI>());
        Assert.Equal("= vs", Run("fsm GameControl").Trim());

        // The battle started the ten-minute cooldown: no entry until it has run out.
        Run("DataClass RandomBattleEnd", "fsm GameControl event BACK", "bottomMenu ButtonAct_RandomBattle");
        Assert.Null(Active<RandomBattleInfoUI>());
        RandomBattleTimerUI timer = Find<RandomBattleTimerUI>("randomBattle");
        Assert.True(timer.timerAnchor.activeSelf && timer.GetRemainTime() > 590);
        // By video, once it has: no coins taken.
        Ud.LastRandomBattleTime = DateTime.Now.AddMinutes(-10).ToOADate();
        Run("bottomMenu ButtonAct_RandomBattle", "RandomBattleInfoUI ButtonAct_Play", "wait 1");
        Assert.True(Gd.isRandomBattleMode);
        Assert.Equal(20, Ud.Coin);
        Assert.Equal("= vs", Run("fsm GameControl").Trim());
        Restart();
        Assert.Equal(20, Ud.Coin);

        // With two seasons open in every mode, the second is drawn too.
        foreach (DCGameMode m in new[] { DCGameMode.AirGun, DCGameMode.ShotGun, DCGameMode.AirPistol })
            Ud.GetSeasonData(m)[1].isPlayable = true;
        Assert.Contains(1, Enumerable.Range(0, 30).Select(_ => { Data.MakeRandomBattleData(); return Gd.selectedSeason; }));
    }

    [Fact]
    public void RandomBattle_TenMinuteCooldown()
    {
        BootToMenu();
        Ud.Coin = 100;
        RandomBattleTimerUI timer = Find<RandomBattleTimerUI>("randomBattle");
        Assert.False(timer.timerAnchor.activeSelf);
        // The last battle was 9:57 ago.
        Ud.LastRandomBattleTime = DateTime.Now.AddMinutes(-10).AddSeconds(3).ToOADate();
        Assert.True(timer.timerAnchor.activeSelf);
        Assert.Equal(timer.deactiveBtnColor, timer.buttonImage.color);
        Run("bottomMenu ButtonAct_RandomBattle", "wait 2");
        Assert.Null(Active<RandomBattleInfoUI>());
        Assert.NotEmpty(timer.timerText.text);
        Run("wait 1.5");
        Assert.False(timer.timerAnchor.activeSelf);
        Assert.Equal(timer.activeBtnColor, timer.buttonImage.color);
        Run("bottomMenu ButtonAct_RandomBattle");
        Assert.NotNull(Active<RandomBattleInfoUI>());
        // A battle just now closes it again; the open panel refuses entry.
        Ud.LastRandomBattleTime = DateTime.Now.ToOADate();
        Assert.True(timer.GetRemainTime() > 590);
        Run("RandomBattleInfoUI ButtonAct_CoinPlay");
        Assert.Equal(100, Ud.Coin);
        Assert.False(Gd.isRandomBattleMode);
    }

    [Fact]
    public void RandomBattle_BotMatch_PaysMatchRewardOutsideTotals()
    {
        BootToMenu();
        Ud.Coin = AppData.Instance.randomBattleCost.amount;
        Run("bottomMenu ButtonAct_RandomBattle");
        UnityEngine.Random.InitState(1);
        Run("RandomBattleInfoUI ButtonAct_CoinPlay", "load airgun", "DataClass GameVSStart", "SubGameControl GameShotInfo", "SubGameControl GameAim");
        Assert.True(Scenes.Find("simulation-airgunRivalVS").activeSelf);
        Assert.Equal(1, Shots(6));
        Assert.Null(Get("/battle"));
        // The simulated rival's shots.
        for (int i = 0; i < 6; i++) Run("gameData SetRivalScore 9 1");
        Assert.Equal("= 1", Run("DataClass VSRankCondition").Trim());
        int reward = AppData.Instance.randomBattleMatchReward.amount;
        Run("DataClass GameVSEnd", "fsm SubGameControl state vsResult", "GameObjectProvider StartupObject resultVS");
        Assert.Equal(reward, Ud.Coin);
        Assert.Equal(0, Ud.airgunVSTotalReward);
        ResultVSUI result = Active<ResultVSUI>();
        Assert.False(result.totalMatchRewardAnchor.activeSelf);
        Assert.True(result.freeAdBtn.gameObject.activeSelf);
        // A video doubles it.
        Run("resultVS ButtonAct_AdRward", "wait 1");
        Assert.Equal(2 * reward, Ud.Coin);
        Assert.False(result.freeAdBtn.gameObject.activeSelf);
        // Leaving the result ends the random battle and returns to the menu.
        Run("back", "wait 1");
        Assert.False(Gd.isRandomBattleMode);
        Assert.Equal("= title", Run("fsm GameControl").Trim());
        Assert.NotNull(Scenes.Find("titleMenu"));
    }

    [Fact]
    public void RewardTiers_SelectUnlockedAndUnlockNext()
    {
        BootToMenu();
        Ud.Bucks = 0;
        Run("GameObjectProvider StartupObject changeRival");
        ChangeRivalUI rival = Find<ChangeRivalUI>("changeRival");
        ChangeRivalSlotUI[] slots = rival.GetComponentsInChildren<ChangeRivalSlotUI>();
        Func<string> tabs = () => string.Join("", slots.Select(x => x.rewardTab.currentTab));
        Assert.Equal("0122", tabs());
        Assert.Equal((AppData.Instance.matchRewardCost[1].amount * 2).ToString("N0"), slots[1].rewardText.text);
        // A locked tier is not taken; only the next tier opens a dialog.
        slots[2].ButtonAct_Select();
        slots[2].ButtonAct_Unlock();
        EngineHost.Frame();
        Assert.Equal(0, Gd.MatchRewardIndex);
        Assert.True(rival.gameObject.activeSelf);
        Assert.Null(Active<DialogueCost>());

        // Short of bucks: yes leads to the not-enough dialog.
        slots[1].ButtonAct_Unlock();
        Run("DialogueCost ButtonActSelect 0", "wait 1");
        Assert.StartsWith(Localization.Get("notEnoughBucks"), Active<Dialogue>().messageText.text);
        Run("Dialogue ButtonActSelect 1", "wait 1");
        int cost = AppData.Instance.vsRewardUnlockCost[1].amount;
        Ud.Bucks = cost + 5;
        slots[1].ButtonAct_Unlock();
        Run("DialogueCost ButtonActSelect 1", "wait 1");
        Assert.Equal(0, Ud.MaxVsReward);
        slots[1].ButtonAct_Unlock();
        Run("DialogueCost ButtonActSelect 0", "wait 1");
        Assert.Equal(1, Ud.MaxVsReward);
        Assert.Equal(5, Ud.Bucks);
        Assert.Equal("0012", tabs());
        slots[1].ButtonAct_Select();
        EngineHost.Run(1);
        Assert.Equal(1, Gd.MatchRewardIndex);
        Assert.False(rival.gameObject.activeSelf);
        Restart();
        Assert.Equal(1, Ud.MaxVsReward);
    }

    [Fact]
    public void EntryCost_TakenOnMatching_BackIfLeftBeforeAiming_BoostsRefundedOnce()
    {
        BootToMenu();
        int entry = AppData.Instance.matchRewardCost[0].amount;
        Ud.Coin = entry - 1;
        // Short of the tier's cost: the shortage dialog, no room.
        Run("stage airgun 0 0", "gameTypeSelect ButtonAct_Select", "FirebaseDBManager EnterRoom", "wait 0.1");
        Assert.StartsWith(Localization.Get("notEnoughCoin"), Active<Dialogue>().messageText.text);
        Assert.Null(Get("/room"));
        Assert.Equal(entry - 1, Ud.Coin);

        // Matching takes it; a rival met, the game left before aiming gives it and the boosts back.
        Ud.Coin = 1000;
        Run("Dialogue ButtonActSelect 1", "GameObjectProvider StartupObject boost", "zoom ButtonAct_Boost", "zoom ButtonAct_Boost", "FirebaseDBManager EnterRoom", "wait 0.1");
        Assert.Equal(1000 - entry - 300, Ud.Coin);
        Write("/user/rival", new UserInfo("Rival", "", "", "kr").ToDictionary());
        Run("FirebaseDBManager LoadUserData rival", "wait 0.1", "load airgun", "DataClass GameVSStart", "load main", "DataClass CheckGameConfirmAndRestoreCost");
        Assert.Equal(1000, Ud.Coin);
        Assert.Equal(0, Gd.GetBoostLevel("zoom"));
        Restart();
        Assert.Equal(1000, Ud.Coin);

        // Once aimed, the game counts as played: nothing back.
        Run("LoadSceneUI ButtonAct_Start", "wait 2", "stage airgun 0 0", "gameTypeSelect ButtonAct_Select", "FirebaseDBManager EnterRoom", "wait 0.1");
        Run("FirebaseDBManager LoadUserData rival", "wait 0.1", "load airgun", "DataClass GameVSStart", "SubGameControl GameAim", "load main", "DataClass CheckGameConfirmAndRestoreCost");
        Assert.Equal(1000 - entry, Ud.Coin);

        // Back to single play gives a bought boost's cost back once, and the boost is gone.
        Run("GameObjectProvider StartupObject boost", "slow ButtonAct_Boost");
        for (int i = 0; i < 4; i++) Run("gameTypeSelect ButtonAct_Select");
        Assert.Equal(1000 - entry, Ud.Coin);
        Assert.Equal(0, Gd.GetBoostLevel("slow"));
    }
}
