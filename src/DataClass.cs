/*
 * Holds saved user progress and per-match game state behind one shared instance, and applies the
 * rules that move both through play. The daily clock uses a fixed 7-hour shift back from UTC: the
 * offset is computed in OnEnable and refreshed from network time by DataInit, whose callback then
 * compares the stored PDT attendance date with today. Each match kind has a Start method that
 * resets gameData, per-shot methods that count shots and raise score events, integer Condition
 * methods that test block, rank and end thresholds, and an End method that records bests, pays
 * rewards, unlocks stages and saves. CheckGameConfirmAndRestoreCost refunds boost and match costs
 * when a started game was never confirmed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

//게임에서 필요한 모든 데이터에 접근하기 위한 거라서 걍 자유롭게 쓰려고 만든 폴더입니당
//위치는 상관 없는 울 메인씬? 하여튼 메인 씬이나 타이틀 씬에 존재하는 
//오브젝트에 붙여놓으면 됩니당

public class DataClass : MonoBehaviour
{
    /// <summary>
    /// Shared reference used by the whole game, and also by this class's own methods in place of
    /// this.
    /// </summary>
    public static DataClass Instance; //인스턴스

    #region =====Data=====

    /// <summary>
    /// Persistent progress, read from file in OnEnable and written by SaveUserData.
    /// </summary>
    public UserData userData;
    /// <summary>
    /// Per-session match state (mode, scores, boosts, current stage and season) that the Start
    /// methods reset and the End and Condition methods read.
    /// </summary>
    public GameData gameData;
    /// <summary>
    /// Raised by GameQualifyEnd, GameBonusEnd and GameFinalEnd, but not by GameVSEnd; in this class
    /// it is lowered only through SetIsGameEnd.
    /// </summary>
    public bool    isGameEnd = false;
    #endregion


    /// <summary>
    /// Fired once for each mission newly cleared in CheckMissionClear, after its flag is set.
    /// </summary>
    public DCAction         OnMissionDataChange; //미션에 변화가 있을때 호출하는 델리게이트
    /// <summary>
    /// Local time minus this span gives the current PDT wall-clock time.
    /// </summary>
    public TimeSpan         timeDiffToPDT        = new TimeSpan();

    void Awake()
    {
        // The first instance to wake claims Instance; any later copy destroys its own GameObject,
        // so only one holds the state.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    void OnEnable()
    {
        // Loads saved progress each time the object is enabled, replacing whatever userData held.
        userData = DCFileManager.readFileBodyT<UserData>("userData");
        // Offset = local now minus (local now shifted back 7 hours, then converted to UTC). On a
        // device at UTC+9, 12:00 local becomes 05:00 local and 20:00 UTC on the previous day, so
        // the offset is 16 hours, and 12:00 minus 16 hours reads 20:00, the PDT time. This first
        // value rests on the device clock.
        timeDiffToPDT = DateTime.Now - System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddHours(-7));
    }

	public void SaveUserData()
	{
		// Zeroes version before every write; the End methods and the daily gift call this to
		// persist their changes.
		userData.version = 0;
		DCFileManager.writeCacheFile("userData");
	}

    public void DataInit()
    {
        userData.DataInit();

        // Two fresh target slots; the array is replaced, so any earlier references are dropped.
        gameData.currentTargetObj = new GameObject[2];

        // The time request is asynchronous; the day check runs from its callback, not here.
        UpdateDiffToPDTTime();

        ItemStatic.MakeList();

        SeasonStatic.MakeList();

        // A stored room name leads to RemoveBattlePart for that room; a null or empty name skips
        // the call.
        if (string.IsNullOrEmpty(userData.roomName) == false){
            FirebaseDBManager.Instance.RemoveBattlePart(userData.roomName);
        }
    }

    #region pdt 체크

    public void UpdateDiffToPDTTime()
    {
        // Passes the callback, so the offset refresh and the day check happen whenever the network
        // time arrives.
        NTPTime.Instance.GetWWWTime(UpdateDiffToPDTTimeExecute);
    }

    void UpdateDiffToPDTTimeExecute(bool isSuccess, DateTime nowSave)
    {
        if (isSuccess)
        {
            // On success the offset is recomputed against the fetched time instead of the device
            // clock, with the same 7-hour shift as OnEnable; on failure the previous offset stays.
            DateTime nowPDT = TimeZoneInfo.ConvertTimeToUtc(nowSave.AddHours(-7));
            timeDiffToPDT = DateTime.Now - nowPDT;
        }
        // The day check runs either way, using whichever offset is current.
        CheckPDTDayPass();
    }

    #region PDT마지막 접속 날을 갱신하는 함수들
    public bool CheckDayPass()
    {
        // The attendance date is updated before the gift is paid and saved, and the method returns
        // true only on this path.
        if (userData.CheckLastAttendanceDate())
        {
            userData.UpdateLastAttendanceDate();
            // The daily gift: its bucks are paid with the new day, saved at once.
            userData.Bucks += DCConst.attendanceGiftBucks;
            SaveUserData();
            return true;
        }
        return false;
    }

    public void CheckPDTDayPass()
    {
        // If network time is not ready, the check waits in a coroutine instead of running with an
        // offset that may still rest on the device clock.
        if (NTPTime.Instance.isReady == false)
        {
            StartCoroutine(CoCheckLastAttendanceDatePDT());
            return;
        }
        CheckAndUpdatePDTDatePass();
    }

    void CheckAndUpdatePDTDatePass()
    {
        // The stored value is an OLE Automation date; the unset value 0 lies far in the past, so
        // it always counts as a pass.
        DateTime oldDate     = DateTime.FromOADate(userData.lastAttendanceDatePDT);
        DateTime now         = DateTime.Now - Instance.timeDiffToPDT;
        // Drops the time of day, so the comparison is by calendar day in PDT.
        DateTime curDateTime = new DateTime(now.Year, now.Month, now.Day);
        TimeSpan timeSpan    = curDateTime - oldDate;

        // Days >= 1 is a new PDT day; Days < 0 means the stored date is ahead of now, e.g. after
        // the clock moved back, and is also treated as a change. Example: stored day D at midnight
        // and now day D+1 at 00:10 PDT give Days 1.
        if (timeSpan.Days >= 1 || timeSpan.Days < 0)
        {
            ResetOnPDTNewDate();
            // Only the in-memory date changes here; it reaches the file on the next SaveUserData.
            userData.lastAttendanceDatePDT = curDateTime.ToOADate();
        }
    }

    IEnumerator CoCheckLastAttendanceDatePDT()
    {
        // A never-set date resets at once, without waiting for network time and without storing a
        // date.
        if (userData.lastAttendanceDatePDT == 0)
        {
            ResetOnPDTNewDate();
            yield break;
        }
        float time    = 0;
        float timeOut = 5;
        // Waits at most about 5 seconds of frame time; after the timeout it proceeds with the
        // offset it already has.
        while (NTPTime.Instance.isReady == false)
        {
            time += Time.deltaTime;

            if (time > timeOut)
            {
                break;
            }
            yield return null;
        }
        CheckAndUpdatePDTDatePass();
    }
    #endregion

    #endregion

    public void CheckReview()
    {
        // Prompts only while IsReview is 0 or 1 and at least 3 plays are counted. Declining adds 1
        // to IsReview, so declining at 0 and again at 1 reaches 2 and the prompts stop; accepting
        // sets 2 at once.
        if (SettingData.Instance.IsReview == 0 || SettingData.Instance.IsReview == 1)
        {
            if (ADSController.playCount >= 3)
            {
                OpenReviewPop();
            }
        }
    }

    void OpenReviewPop()
    {
        // The dialog is built under the UIAnchorOver anchor; in the callback, button 0 is the
        // accepting choice and 1 the declining one.
        Dialogue dialog = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver")
                                        .GetComponent<Dialogue>();
        dialog.Init("", null,
                    Localization.Get("review01") + "\n" + Localization.Get("reviewLike"),
                    Localization.Get("review"), Localization.Get("noThank"), (num) =>
                    {
                        if (num == 0)
                        {
                            SettingData.Instance.IsReview = 2;
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootinggame");
                        }
                        else if (num == 1)
                        {
                            SettingData.Instance.IsReview += 1;
                            // Resetting playCount means the next prompt needs another 3 plays.
                            ADSController.playCount        = 0;
                        };
                    }, false, "pop_yes", "pop_no");
    }
    /// <summary>
    /// 기존에 PDT기준의 특정 시간에 해야하는 체크가 있으면 여기에 입력해줌
    /// </summary>
    void ResetOnPDTNewDate()
    {
    }

    #region 스테이지 세팅

    /// <summary>
    /// 게임 진입 시 gameData 초기화
    /// </summary>
    /// <param name="gameModeNum"> 게임 모드를 나타냄. 0시 공기총, 1시 샷건</param>
    public void SelectGameMode(int gameModeNum)
    {
        // Callers must pass a defined DCGameMode value; Enum.ToObject stores any int without
        // checking it.
        gameData.selectedGameMode = (DCGameMode)Enum.ToObject(typeof(DCGameMode), gameModeNum);
        // The mode is copied to userData, since stage and season lookups read recentGameMode.
        userData.recentGameMode   = gameData.selectedGameMode;

        //게임 타입 설정
        gameData.gameType = GameData.GameType.singleGame;
    }

    public DCCost GetCurrentMatchReward()
    {
        // Non-VS games pay nothing and random battles pay a fixed reward. Otherwise the selected
        // match cost is doubled, e.g. an entry of 50 coins wins 100 coins of the same type, while
        // CheckGameConfirmAndRestoreCost refunds the undoubled entry.
        if (gameData.gameType != GameData.GameType.vsGame)
        {
            return new DCCost(DCCostType.free, 0);
        }

        if (gameData.isRandomBattleMode)
        {
            return AppData.Instance.randomBattleMatchReward;
        }
        int amount = AppData.Instance.matchRewardCost[gameData.MatchRewardIndex].amount * 2;
        return new DCCost(AppData.Instance.matchRewardCost[gameData.MatchRewardIndex].type, amount);
    }

	public int GetStageType()
	{
		// Position within the current match block: if matchSize were 10, stage 23 would give 3.
		// Positions 3 and 8 return type 1, position 9 returns type 2 and every other position
		// returns 0; WinLoseCondition branches on this value.
		int stageNum = userData.GetRecentStageNum() % DCConst.matchSize;
		if (stageNum == 3 || stageNum == 8)
		{
			return 1;
		}
		else if (stageNum == 9)
		{
			return 2;
		}
		return 0;
	}

    DCGameMode GetRandomMode()
    {
        // Range(0, 100) yields 0..99, so AirGun and ShotGun each get 33 of the 100 outcomes and
        // AirPistol gets 34.
        int roll = UnityEngine.Random.Range(0, 100);
        if (roll < 33)
        {
            return DCGameMode.AirGun;
        }
        else if (roll < 66)
        {
            return DCGameMode.ShotGun;
        }
        else
        {
            return DCGameMode.AirPistol;
        }
    }

    /// <summary>
    /// 씬 로드 시, 게임 종류에 따라서 값을 먼저 세팅함.
    /// </summary>
    public void MakeRandomBattleData()
    {
        // Random battles are VS games whose mode and season are chosen here instead of by the
        // player.
        gameData.gameType = GameData.GameType.vsGame;
        gameData.selectedGameMode = GetRandomMode();
        List<SeasonData> seasonList = userData.GetSeasonData(gameData.selectedGameMode);
        int playableNum = seasonList.Count;
        for (int i = 0; i < seasonList.Count; i++)
        {
            if (seasonList[i].isPlayable == false)
            {
                // playableNum is the number of playable seasons before the first unplayable one.
                // If every season is playable it stays the whole count.
                playableNum = i;
                break;
            }
        }
        // The int overload excludes the upper bound, so with 4 playable seasons the pick is 0 to
        // 3.
        gameData.selectedSeason = UnityEngine.Random.Range(0, playableNum);
        userData.recentGameMode = gameData.selectedGameMode;

        gameData.vsPlayerData = new CharacterData(true, true);
    }


    #endregion

    #region 자격전 시작, 끝난 후


    /// <summary>
    /// 게임이 시작하기 전에 gameData 데이터를 초기화
    /// </summary>
    public void GameQualifyStart()
    {
        // The three single-player Start methods share this reset of score, boosts, board and shot
        // count.
        gameData.lastPlayerScore = 0;

        gameData.ResetBoostLevel();

        gameData.SetupScoreList();

        gameData.currentShotCount      = 0;
        gameData.lastGameBreakRecord   = false;
        
        gameData.gameState = GameData.GameState.Ready;
        // Counts every attempt, including retries; GameBonusEnd passes it to
        // GetRewardForBonusStage.
        gameData.currentStageData.tryNum++;
    }

    public void GameBonusStart()
    {
        gameData.lastPlayerScore = 0;

        gameData.ResetBoostLevel();

        gameData.SetupScoreList();

        gameData.currentShotCount      = 0;
        gameData.lastGameBreakRecord   = false;
        // Bonus play ends when these hearts reach exactly 0 (see BonusShotCondition).
        gameData.bonusGameHeart        = DCConst.bonusGameDefaultHeart;

        gameData.gameState = GameData.GameState.Ready;
        gameData.currentStageData.tryNum++;
    }

    public void GameFinalStart()
    {
        gameData.lastPlayerScore = 0;

        gameData.ResetBoostLevel();

        gameData.SetupScoreList();

        gameData.currentShotCount      = 0;
        gameData.lastGameBreakRecord   = false;
        // Cleared here so that GameFinalEnd sets it only when this run earns a first gold.
        gameData.newGoldAcquire        = false;
        gameData.bonusGameHeart        = DCConst.bonusGameDefaultHeart;

        gameData.gameState = GameData.GameState.Ready;
        gameData.currentStageData.tryNum++;
    }

    /// <summary>
    /// 게임이 시작하기 전에 gameData 데이터를 초기화
    /// </summary>
    public void GameVSStart()
    {
        // The VS start skips the boost reset and the tryNum count. gamePlayIsConfirmed starts
        // false, so CheckGameConfirmAndRestoreCost refunds the match cost if play is never
        // confirmed.
        Instance.gameData.isVSPlay     = false;
        gameData.lastPlayerScore       = 0;
        gameData.gamePlayIsConfirmed   = false;

        gameData.SetupScoreList();

        gameData.currentShotCount      = 0;
        gameData.lastGameBreakRecord   = false;
        // Every VS match begins in normal 6-shot blocks; VSRankCondition switches to shoot-off on
        // a tie.
        gameData.IsShootOffMode        = false;
        gameData.newGoldAcquire        = false;

        gameData.gameState = GameData.GameState.Ready;
    }

    public void ResetNoHitCount()
    {
        gameData.noHitCount = 0;
    }

    public void ClayIsTimeOut()
    {
        // Only the first two timeouts since ResetNoHitCount are counted; later ones change
        // nothing.
        if (gameData.noHitCount < 2)
        {
            gameData.noHitCount++;
            gameData.scoreboardList[0].SetScore(0); // 바운스가 미스가 되었으므로, 해당 스코어 없앰.
            // The remote score is pushed only against a human opponent.
            if (Instance.gameData.gameType == GameData.GameType.vsGame && Instance.gameData.vsPlayerData.isBot == false)
            {
                FirebaseDBManager.Instance.UpdateBattleScore(0); //유저 정보 업데이트
            }            
        }
    }

    public void ShotResult()//퀄리파이 및 보너스 게임에서 클레이 히트 결과 처리
    {
        // Counting before the event and the mission check lets both see this shot included, e.g.
        // TargetScore is tested once the count reaches 6.
        gameData.currentShotCount++; //샷 카운트 증가

        gameData.OnScoreDataChange.doAction(); //스코어 ui 업데이트 및 샷 종료 딜레이 코루틴 가동. 카운트는 샷 결과가 나온 상황에서만 증가

        //미션 클리어 상황 확인
        CheckMissionClear();
    }

    public void FinalShotResult()
    {
        // Raises the event with index 0, the player's board, whereas GameIntermission raises it
        // for every index.
        gameData.OnScoreDataFinalChange.doAction(0);
    }

    public void VSShotResult()
    {
        gameData.OnScoreDataFinalChange.doAction(0);
    }

    public void BonusShotResult()
    {
        // Unlike ShotResult, bonus shots never check missions.
        Instance.gameData.currentShotCount++; //샷 카운트 증가
        gameData.OnScoreDataChange.doAction(); //스코어 ui 업데이트 및 샷 종료 딜레이 코루틴 가동. 카운트는 샷 결과가 나온 상황에서만 증가
    }

    //미션을 클리어 했는지 확인함
    void CheckMissionClear()
    {
        // Only missions not yet flagged are checked, so each clears and shows its toast at most
        // once per stage; several can clear on the same shot, each firing OnMissionDataChange.
        StageData stage = gameData.currentStageData;

        //미션 확인
        for (int i = 0; i < stage.missionList.Count; i++)
        {
            //각각의 미션이 아직 클리어되지 않았다면, 미션이 무엇인지 조건 확인하기.
            if (stage.missionClearFlag[i] == false)
            {
                bool isClear = false;
                MissionData mission = stage.missionList[i];

                switch (stage.missionList[i].missionType)
                {
                    case MissionData.MissionType.Bullseye:
                    case MissionData.MissionType.PerfectHit:
                        // Both types count perfect shots toward missionValue.
                        if (gameData.GetPerpectShotCount() >= mission.missionValue)
                        {
                            isClear = true;
                        }
                        break;
                    case MissionData.MissionType.SpecScore:
                        // GetSpedScoreCount is called with missionValue and must reach
                        // missionValue2. On a clear the board marks the shot just fired, index
                        // currentShotCount - 1, because the count was already raised.
                        if (gameData.GetSpedScoreCount(mission.missionValue) >= mission.missionValue2)
                        {
                            isClear = true;
                            ScoreboardAirgun score = FindObjectOfType<ScoreboardAirgun>();
                            if (score != null) score.SetMarkMissionSpec(gameData.currentShotCount - 1);
                        }
                        break;
                    case MissionData.MissionType.TargetScore:
						// Checked only once the full set is fired, 6 shots for AirGun and
						// AirPistol and 12 for ShotGun, and the total must equal missionValue
						// exactly; a higher total fails.
						if ((gameData.selectedGameMode == DCGameMode.AirGun && Instance.gameData.currentShotCount >= 6)
						    || (gameData.selectedGameMode == DCGameMode.AirPistol && Instance.gameData.currentShotCount >= 6)
						    || (gameData.selectedGameMode == DCGameMode.ShotGun && Instance.gameData.currentShotCount >= 12))
                        {
                            if (gameData.GetTotalScore() == mission.missionValue)
                            {
                                isClear = true;
                            }
                        }
                        break;
                    case MissionData.MissionType.ContinueShot:
                        // GetContinuedSpecScoreCount(1) must reach missionValue.
                        if (gameData.GetContinuedSpecScoreCount(1) >= mission.missionValue)
                        {
                            isClear = true;
                        }
                        break;
                    case MissionData.MissionType.PerfectDouble:
                        if (gameData.GetPerfectDoubleCount() >= mission.missionValue)
                        {
                            isClear = true;
                        }
                        break;
                }

                if (isClear)
                {
                    //토스트 메세지 출력
                    if (ToasterMessage.Instance != null)
                    {
                        // The toast shows the mission's 1-based number, e.g. the first mission
                        // shows (1).
                        ToasterMessage.Instance.SetImageMessage(SpriteProvider.Instance.GetSprite("star-big"), string.Format("{0} <color=red>({1})</color>", Localization.Get("missionClear"), i + 1), "clap");
                    }

                    //미션 클리어 상황으로 변경
                    stage.missionClearFlag[i] = true;
                    // Listeners run after the flag is set, so they see the mission as cleared.
                    OnMissionDataChange.doAction();

                    //조작가능 스테이지가 늘었는지 체크
                    TryUnlockFinalStageInPhase();
                }
            }
        }
    }

    #endregion


    #region 퀄리파이, 보너스 게임 끝난 후 추가 작업

    public void GameQualifyEnd()
    {
        isGameEnd = true;
        gameData.gameState = GameData.GameState.Result;

        // The target and the block position both come from the current stage number, before any
        // advance.
        int targetScore = gameData.currentSeasonStatic.GetTargetScore(userData.GetRecentStageNum());
        float totalScore = gameData.GetTotalScore();
        int stageNum = userData.GetRecentStageNum() % DCConst.matchSize;

        // A strictly higher score becomes the new best and triggers the cross-season leaderboard
        // report; an equal score does not.
        if (totalScore > gameData.currentStageData.maxScore)
        {
            gameData.currentStageData.maxScore = totalScore;
            gameData.lastGameBreakRecord = true;
			
			ReportLeaderboardScore();
        }

        // Reaching the target pays the season clear reward on every clear, not only the first.
        if (totalScore >= targetScore)
        {
            userData.Coin += gameData.currentSeasonStatic.clearReward.amount;

            // Positions 8 and 9 are the last two of a match block; qualify and bonus ends unlock
            // the next stage only below them, and the stage at the block's end is opened by
            // TryUnlockFinalStageInPhase.
            if (stageNum < 8)
            {
                // Example: at stage 4 with 5 stages stored, stage 5 is appended as playable; with
                // 7 stored, stage 5 already exists and is only flagged playable.
                if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1)
                {
                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));
                }
                else
                {
                    //보너스 스테이지 클리어시 다음 최종라윤드는 플레이 가능.
                    //자격전은 언제나 currentStageData를 세팅 해주니까 괜찮습니다.
                    //최종라운드는 currentStageData를 직접 세팅해주지 않기 때문에 최종라운드 세팅을 한 이후 최종 라운드 수행에 문제가 생김.
                    gameData.currentSeasonData.stageList[userData.GetRecentStageNum() + 1].isPlayable = true;
                }
            }
        }

        ResetBoost();

        // The mode's star achievement is requested on every qualify end, whether or not the target
        // was met.
        switch (gameData.selectedGameMode)
        {
            case DCGameMode.AirGun:
                GameServiceManager.Instance.UnlockAchievement ( "ACHIEVEMENT_AIR_RIFLE_STAR_ID" );
                break;
            case DCGameMode.ShotGun:
                GameServiceManager.Instance.UnlockAchievement ( "ACHIEVEMENT_SHOT_GUN_STAR_ID" );
                break;
            case DCGameMode.AirPistol:
                GameServiceManager.Instance.UnlockAchievement ( "ACHIEVEMENT_PISTOL_STAR_ID" );
                break;
        }

        // Runs after the score is stored, so the star total and the stage-before-final check see
        // this result.
        TryUnlockFinalStageInPhase();
        SaveUserData();
    }

	private void ReportLeaderboardScore()
	{
		// Reports the total from SeasonData.GetTotalScore over every season of the selected mode,
		// not just this stage.
		List<SeasonData> seasonData = userData.GetSeasonData(gameData.selectedGameMode);
		float totalScore = SeasonData.GetTotalScore(seasonData);
		
		switch (gameData.selectedGameMode)
		{
			case DCGameMode.AirGun:
				// Rifle and pistol totals carry one decimal, so they are sent times 10 as a long:
				// a total of 104.5 reports 1045. Shotgun totals are sent truncated.
				GameServiceManager.Instance.ReportScore((long)(totalScore * 10), "LEADERBOARD_AIR_RIFLE_ID");
				break;
			case DCGameMode.ShotGun:
				GameServiceManager.Instance.ReportScore((long)totalScore, "LEADERBOARD_SHOT_GUN_ID");
				break;
			case DCGameMode.AirPistol:
				GameServiceManager.Instance.ReportScore((long)(totalScore * 10), "LEADERBOARD_AIR_PISTOL_ID");
				break;
		}
	}

    public void GameBonusEnd()
    {
        isGameEnd = true;
        gameData.gameState = GameData.GameState.Result;

        int stageNum = userData.GetRecentStageNum() % DCConst.matchSize;
        // The bonus score comes from the player's board alone.
        float totalScore = gameData.scoreboardList[0].GetTotalScore();

        if (totalScore > gameData.currentStageData.maxScore)
        {
            gameData.currentStageData.maxScore = totalScore;
            gameData.lastGameBreakRecord = true;
        }
        // Unlike the qualify end, no target is needed: any finished bonus opens the next stage
        // when the position is below 8.
        if (stageNum < 8)
        {
            if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1)
            {
                gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));
            }
            else
            {
                //보너스 스테이지 클리어시 다음 최종라윤드는 플레이 가능.
                //자격전은 언제나 currentStageData를 세팅 해주니까 괜찮습니다.
                //최종라운드는 currentStageData를 직접 세팅해주지 않기 때문에 최종라운드 세팅을 한 이후 최종 라운드 수행에 문제가 생김.
                gameData.currentSeasonData.stageList[userData.GetRecentStageNum() + 1].isPlayable = true;
            }
        }
        // Coins = rate for this attempt count times score, truncated: a rate of 0.5 and a score of
        // 37 pay 18. tryNum was raised at start, so the first attempt passes 1.
        userData.Coin += (int)(AppData.Instance.GetRewardForBonusStage(gameData.currentStageData.tryNum) * totalScore);

        ResetBoost();
        TryUnlockFinalStageInPhase();
        SaveUserData();
    }

    public void GameFinalEnd()
    {
        isGameEnd = true;
        gameData.gameState = GameData.GameState.Result;

        int stageNum = userData.GetRecentStageNum() % DCConst.matchSize;

        if (gameData.GetTotalScore() > gameData.currentStageData.maxScore)
        {
            gameData.currentStageData.maxScore = gameData.GetTotalScore();
            gameData.lastGameBreakRecord = true;
			
			ReportLeaderboardScore();
        }

        // Placement 1 maps to 3, 2 to 2, 3 to 1, 4 to 0, and 5 or worse to -1 after the clamp; 3
        // is gold.
        int rank = gameData.GetPlayerFinalRank();
        // 거꾸로 순위를 변경해줌
        rank = Mathf.Clamp(4 - rank, -1, 3);

        // Only an improvement is stored, so newGoldAcquire is set only the first time this stage
        // reaches 3.
        if (gameData.currentStageData.finalRank < rank)
        {
            gameData.currentStageData.finalRank = rank;

            if (rank == 3)
            {
                gameData.newGoldAcquire = true;
            }
        }
        // 완전히 탈락하지 않는다면
        if (rank > 0)
        {

            // Below stage 99 the next stage opens; at 99 the next season is made playable instead.
            if (userData.GetRecentStageNum() < 99)
            {
                if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1)
                {
                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));
                }
                else
                {
                    gameData.currentSeasonData.stageList[userData.GetRecentStageNum() + 1].isPlayable = true;
                }
            }
            else
            {
                //다음 시즌의 예선 1라운드를 플레이 가능 상황으로
                if (userData.GetRecentSeasonNum() < SeasonStatic.list.Count(s => s.gameMode == gameData.selectedGameMode) - 1)
                {
                    // Opens the next season only if SeasonStatic defines one for this mode; it is
                    // appended when the saved list ends at the current season and flagged playable
                    // otherwise.
                    if (userData.GetRecentSeasonNum() >= userData.GetSeasonData().Count - 1)
                    {
                        userData.GetSeasonData().Add(new SeasonData(gameData.selectedGameMode, userData.GetRecentSeasonNum() + 1, true));
                    }
                    else
                    {
                        userData.GetSeasonData()[userData.GetRecentSeasonNum() + 1].isPlayable = true;
                    }
                }
            }


            // A first gold pays firstGoldReward in place of the rank reward; a repeat gold pays
            // finalRankReward[2].
            if (gameData.newGoldAcquire)
            {
                userData.AddCost(gameData.currentSeasonStatic.firstGoldReward);
            }
            else
            {
                // rank is 1 to 3 on this path, so the index runs 0 to 2; medalScore uses the same
                // index below.
                userData.AddCost(gameData.currentSeasonStatic.finalRankReward[rank - 1]);
            }

            //메달 점수 갱신
            userData.SetMedalScore(userData.recentGameMode, userData.GetMedalScore(userData.recentGameMode) + AppData.Instance.medalScore[rank - 1]);
            // Sends the updated medal total to the mode's medal leaderboard.
            switch (gameData.selectedGameMode)
            {
                case DCGameMode.AirGun:
                    GameServiceManager.Instance.ReportScore (userData.GetMedalScore(gameData.selectedGameMode), "LEADERBOARD_AIR_RIFLE_MEDAL_ID");
                    break;
                case DCGameMode.ShotGun:
                    GameServiceManager.Instance.ReportScore(userData.GetMedalScore(gameData.selectedGameMode), "LEADERBOARD_SHOT_GUN_MEDAL_ID");
                    break;
                case DCGameMode.AirPistol:
                    GameServiceManager.Instance.ReportScore(userData.GetMedalScore(gameData.selectedGameMode), "LEADERBOARD_AIR_PISTOL_MEDAL_ID");
                    break;
            }


            switch (gameData.selectedGameMode)
            {
                case DCGameMode.AirGun:
                    if (gameData.newGoldAcquire) GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_FIRST_PRIZE_FOR_AIR_RIFLE_ID");

                    // The same three checks repeat for each mode: first gold, at least 10 from
                    // GetMedalCount(3) in season 0, and at least 10 saved seasons whose summed
                    // GetMedalCount(3) reaches 100.
                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_AIR_RIFLE_ALL_COMPLETE_ID");
                    }

                    if (userData.airgunSeason.Count >= 10)
                    {
                        int goldCount = 0;
                        for (int i = 0; i < userData.airgunSeason.Count; i++)
                        {
                            goldCount += userData.airgunSeason[i].GetMedalCount(3);
                        }
                        if (goldCount >= 100)
                        {
                            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_ALL_COMPLETE_FOR_AIR_RIFLE_ID");
                        }
                    }

                    break;
                case DCGameMode.ShotGun:
                    if (gameData.newGoldAcquire) GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_FIRST_PRIZE_FOR_SHOT_GUN_ID");

                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_SHOT_GUN_ALL_COMPLETE_ID");
                    }

                    if (userData.shotgunSeason.Count >= 10)
                    {
                        int goldCount = 0;
                        for (int i = 0; i < userData.shotgunSeason.Count; i++)
                        {
                            goldCount += userData.shotgunSeason[i].GetMedalCount(3);
                        }
                        if (goldCount >= 100)
                        {
                            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_ALL_COMPLETE_FOR_SHOT_GUN_ID");
                        }
                    }

                    break;
                case DCGameMode.AirPistol:
                    if (gameData.newGoldAcquire) GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_FIRST_PRIZE_FOR_PISTOL_ID");

                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10)
                    {
                        GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_PISTOL_ALL_COMPLETE_ID");
                    }

                    if (userData.airpistolSeason.Count >= 10)
                    {
                        int goldCount = 0;
                        for (int i = 0; i < userData.airpistolSeason.Count; i++)
                        {
                            goldCount += userData.airpistolSeason[i].GetMedalCount(3);
                        }
                        if (goldCount >= 100)
                        {
                            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_ALL_COMPLETE_FOR_PISTOL_ID");
                        }
                    }

                    break;
            }
        }

        // Boosts are reset on every final end, including an elimination.
        ResetBoost();
        SaveUserData();
    }

    public void GameVSEnd()
    {
        gameData.isVSReady = false;
        gameData.gameState = GameData.GameState.Result;
        float playerScore = gameData.scoreboardList[0].GetTotalScore();
        float comScore = gameData.scoreboardList[1].GetTotalScore();
        // Only a strict win pays; a tie or a loss pays nothing, though the achievement and the
        // save still run.
        if (playerScore > comScore)
        {
			DCCost reward = GetCurrentMatchReward();
            userData.AddCost( reward );
			
			if ( !gameData.isRandomBattleMode )
			{
				switch ( gameData.selectedGameMode ) 
				{
					case DCGameMode.AirGun:
						// Only coin rewards add to the running VS total, but the leaderboard
						// receives the total on every non-random win, even when it is unchanged.
						if ( reward.type == DCCostType.coin ) userData.airgunVSTotalReward += reward.amount;
						GameServiceManager.Instance.ReportScore ( userData.airgunVSTotalReward, "LEADERBOARD_VS_BATTLE_AIR_RIFLE_ID" );
						break;
					case DCGameMode.ShotGun:
						if ( reward.type == DCCostType.coin ) userData.shotgunVSTotalReward += reward.amount;
                        GameServiceManager.Instance.ReportScore ( userData.shotgunVSTotalReward, "LEADERBOARD_VS_BATTLE_SHOT_GUN_ID" );
						break;
					case DCGameMode.AirPistol:
						if ( reward.type == DCCostType.coin ) userData.airpistolVSTotalReward += reward.amount;
                        GameServiceManager.Instance.ReportScore ( userData.airpistolVSTotalReward, "LEADERBOARD_VS_BATTLE_AIR_PISTOL_ID" );
						break;
				}
			}
        }

        ResetBoost();
        if (gameData.isRandomBattleMode)
        {
            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_RANDOM_MATCH_ID");
        }
        else
        {
            GameServiceManager.Instance.UnlockAchievement("ACHIEVEMENT_BATTLE_START_ID");
        }
        SaveUserData();
    }
    #endregion

    #region 세부 게임 종류 전환에 필요한 메소드 모음

    /// <summary>
    /// 퀄리파이렁 보너스 게임에서 인터미션 때 게임 데이터 세팅 설정
    /// </summary>
    public void GameIntermission()
    {
        // Resets the shot counts, raises the final-change event for board indices 0 to 5, then
        // counts one shot; the VS version does the same for indices 0 and 1.
        gameData.ResetShotCount();
        for (int i = 0; i < 6; i++)
        {
            gameData.OnScoreDataFinalChange.doAction(i);
        }
        gameData.currentShotCount++;
    }

    /// <summary>
    /// 퀄리파이렁 보너스 게임에서 인터미션 때 게임 데이터 세팅 설정
    /// </summary>
    public void GameVSIntermission()
    {
        gameData.ResetShotCount();
        for (int i = 0; i < 2; i++)
        {
            gameData.OnScoreDataFinalChange.doAction(i);
        }
        gameData.currentShotCount++;
    }

    /// <summary>
    /// 현재 스테이지 번호 값을 증가하여 다음 스테이지 설정으로 넘김.
    /// </summary>
    public void SetNextStage()
    {
        Debug.Log(userData.recentGameMode + " : " + userData.GetRecentStageNum());
        // Advances recentStageNum and then loads that entry; the list must already hold it, e.g.
        // one added by an End method, or the indexing throws.
        userData.SetRecentStageNum(userData.recentGameMode, userData.GetRecentStageNum() + 1);
        gameData.currentStageData = gameData.currentSeasonData.stageList[userData.GetRecentStageNum()];
    }

    /// <summary>
    /// 부스트 목록 레벨 초기화
    /// </summary>
    public void ResetBoost()
    {
        Instance.gameData.ResetBoostLevel();
    }

    public void TryUnlockFinalStageInPhase()
    {
        List<StageData> stageList = gameData.currentSeasonData.stageList;
        //시작 번호가 포함된 10개의 스테이지의 종합 별 갯수가 clearLimit 이상이라면
        int totalStar = StageData.GetTotalStarInMatch(stageList, userData.GetRecentStageNum() / DCConst.matchSize);

        //마지막 스테이지 번호를 구한다.
        int lastStageNumOfPhase = ((userData.GetRecentStageNum() / DCConst.matchSize) * DCConst.matchSize) + DCConst.matchSize - 1;
        // With matchSize 10 and stage 23, the phase is 2 and the last stage of the phase is 29.
        int currentPhase = userData.GetRecentStageNum() / DCConst.matchSize;

        // The stage before the final must exist and have a best at or above its target; Count >=
        // last guarantees that index last - 1 is valid, e.g. 29 entries for stage 28.
        bool isStageBeforeFinalCleared = (stageList.Count >= lastStageNumOfPhase 
        && stageList[lastStageNumOfPhase - 1].maxScore >= gameData.currentSeasonStatic.GetTargetScore(lastStageNumOfPhase - 1));

        // Both the phase star total reaching finalStarLimit[phase] and that cleared stage are
        // needed; the final stage is then appended or flagged, as in the End methods.
        if (totalStar >= gameData.currentSeasonStatic.finalStarLimit[currentPhase])
        {
            if (isStageBeforeFinalCleared)
            {
                if (stageList.Count <= lastStageNumOfPhase)
                {
                    stageList.Add(new StageData(userData.recentGameMode, lastStageNumOfPhase, true));
                }
                else
                {
                    stageList[lastStageNumOfPhase].isPlayable = true;
                }
            }
        }
    }

    public int WinLoseCondition()
    {
		// Type 0 wins at the target score, type 1 at any positive score, and type 2 always returns
		// 0 here.
		switch (Instance.GetStageType())
		{
			case 0:
				float currentScore = gameData.GetTotalScore();
				if (currentScore >= gameData.currentSeasonStatic.GetTargetScore(userData.GetRecentStageNum()))
				{
					return 1;
				}
				break;
			case 1:
				if (gameData.GetTotalScore() > 0)
				{
					return 1;
				}
				break;
			default:
				break;
		}
        return 0;
    }

    public int QualifyShotCondition()
    {
        // Returns 1 once the full set is fired: 6 shots for AirGun and AirPistol, 12 for ShotGun;
        // any other mode returns 0. It reads userData.recentGameMode, which SelectGameMode and
        // MakeRandomBattleData keep equal to the selected mode.
        switch (userData.recentGameMode)
        {
            case DCGameMode.AirGun:
                if (gameData.currentShotCount < 6)
                {
                    return 0;
                }
                break;
            case DCGameMode.ShotGun:
                if (gameData.currentShotCount < 12)
                {
                    return 0;
                }
                break;
            case DCGameMode.AirPistol:
                if (gameData.currentShotCount < 6)
                {
                    return 0;
                }
                break;
            default:
                return 0;
        }
        return 1;
    }

    public int BonusShotCondition()
    {
        // Only exactly 0 hearts ends bonus play.
        if (gameData.bonusGameHeart == 0)
        {
            return 1;
        }
        return 0;
    }

    public int FinalShotCondition()
    {
        int blockSize;
        if (gameData.selectedGameMode == DCGameMode.ShotGun)
        {
            blockSize = 4;
        }
        else
        {
            blockSize = 2;
        }
        // Returns 1 at each block boundary of the player's shots, every 4 for ShotGun and every 2
        // otherwise; a shotCount of 0 also returns 1.
        if (gameData.scoreboardList[0].shotCount % blockSize == 0)
        {
            return 1;
        }
        return 0;
    }

    public int VSShotCondition()
    {
        int blockSize;

        // Blocks are 6 shots in normal play and 2 in shoot-off.
        if (gameData.IsShootOffMode == false)
        {
            blockSize = 6;
        }
        else
        {
            blockSize = 2;
        }

        if (gameData.scoreboardList[0].shotCount % blockSize == 0)
        {
            return 1;
        }

        return 0;

    }

    public int FinalRankCondition()
    {
        // Live boards have shotCount >= 0 and eliminated ones hold -1; the count is taken before
        // this round's elimination.
        int aliveCount = 0;

        for (int i = 0; i < gameData.scoreboardList.Count; i++)
        {
            if (gameData.scoreboardList[i].shotCount >= 0)
            {
                aliveCount++;
            }
        }

        int minIndex = 0;
        // The search starts from the player's board at index 0 and skips eliminated boards after
        // it.
        float minScore = gameData.scoreboardList[0].GetTotalScore();

        for (int i = 1; i < gameData.scoreboardList.Count; i++)
        {
            if (gameData.scoreboardList[i].shotCount < 0) continue;

            float curScore = gameData.scoreboardList[i].GetTotalScore();
            // On equal lowest scores, the board whose lastShotTime is later is eliminated.
            if (curScore < minScore || (curScore == minScore && gameData.scoreboardList[i].lastShotTime > (gameData.scoreboardList[minIndex].lastShotTime)))
            {
                minIndex = i;
                minScore = curScore;
            }
        }
        gameData.scoreboardList[minIndex].shotCount = -1;

        // Player out: returns 1 when 3 or fewer were alive, else 2. Another board out: returns 1
        // when 2 or fewer were alive, which leaves the player alone, else 0. E.g. 4 alive with a
        // bot out gives 0, and 2 alive with a bot out gives 1.
        if (minIndex == 0)
        {
            if (aliveCount <= 3)
            {
                return 1;
            }
            return 2;
        }
        if (aliveCount <= 2)
        {
            return 1;
        }

        return 0;
    }

    public int VSRankCondition()
    {
        float playerScore = gameData.scoreboardList[0].GetTotalScore();
        float comScore = gameData.scoreboardList[1].GetTotalScore();

        // A tie returns 0: the first tie stacks both scores and enters shoot-off, and later ties
        // stay in it. Otherwise 1 means the player leads and 2 the opponent.
        if (playerScore == comScore)
        {
            //슈팅돌입상태가 아니면
            if (gameData.IsShootOffMode == false)
            {
                //현재 점수 저장상태를 기존과 다른 상황으로 전환
                gameData.scoreboardList[0].StackCurrentScore();
                gameData.scoreboardList[1].StackCurrentScore();

                //슈팅 돌입 상태로 변경.
                gameData.IsShootOffMode = true;
            }
            return 0;
        }

        if (playerScore > comScore)
            return 1;
        return 2;
    }

    public bool IsAllPlayerShotEnd()
    {
        // Shots each board needs: 6 for VS, or 2 in shoot-off; otherwise 2 for AirGun and
        // AirPistol and 4 for any other mode.
        int clayCount = 4;

        if (gameData.gameType == GameData.GameType.vsGame)
        {
            if (gameData.IsShootOffMode)
            {
                clayCount = 2;
            }
            else
            {
                clayCount = 6;
            }
        }
        else
        {
            if (gameData.selectedGameMode == DCGameMode.AirGun || gameData.selectedGameMode == DCGameMode.AirPistol)
                clayCount = 2;
        }

        for (int i = 0; i < gameData.scoreboardList.Count; i++)
        {
            // Eliminated boards (-1) are ignored; any live board short of the count returns false.
            if (gameData.scoreboardList[i].shotCount >= 0 && gameData.scoreboardList[i].shotCount < clayCount)
            {
                return false;
            }
        }

        return true;
    }
    #endregion


    /// <summary>
    /// 게임 모드 데이터를 비행기 전환에 필요한 int 값으로 변환 시켜서 넘김.
    /// </summary>
    /// <returns></returns>
    public int GetGameModeNum()
    {
        // Maps AirGun, ShotGun and AirPistol to 0, 1 and 2; any other value falls back to 0.
        switch (gameData.selectedGameMode)
        {
            case DCGameMode.AirGun:
                return 0;
            case DCGameMode.ShotGun:
                return 1;
            case DCGameMode.AirPistol:
                return 2;
        }
        return 0;
    }

    public void SetIsGameEnd(bool val)
    {
        isGameEnd = val;
    }

    public bool IsRandomBattle()
    {
        if (gameData.isRandomBattleMode)
        {
            return true;
        }

        return false; 
    }

    public void RandomBattleEnd()
    {
        gameData.isRandomBattleMode = false;
    }

    #region 게임 장애 시 재화 복구를 위한 로직
    /// <summary>
    /// 게임 크래시 now
    /// 게임 시작 후에, 최초로 메뉴로 되돌아 갔을 때, gamePlayIsConfirmed가 false라면
    /// 강화값 비용을 환불해주고, userData를 똑같이 저장해준다.
    /// </summary>
    public void CheckGameConfirmAndRestoreCost()
    {
        bool isSave = false;
        // Runs only while the game is unconfirmed. Boosts are refunded, a non-random VS game also
        // gets back its single match entry from matchRewardCost, and the save happens only when
        // something was refunded.
        if (gameData.gamePlayIsConfirmed == false)
        {
            //부스터 재화 복구
            isSave = ResotoreBoostCost();

            //빌려주었던 매칭 코스트 돌려받기
            if (gameData.gameType == GameData.GameType.vsGame && gameData.isRandomBattleMode == false)
            {
                // Set regardless of the boost result, because the boost call replaced isSave
                // above.
                isSave = true;
                userData.AddCost(AppData.Instance.matchRewardCost[gameData.MatchRewardIndex]);
            }

            if (isSave)
            {
                SaveUserData();
            }
        }
    }

    /// <summary>
    /// 1라운드, 보너스 스코어에서 사용한 강화값 비용을 돌려줍니다.
    /// </summary>
    /// <returns>강화값 비용</returns>
    public bool ResotoreBoostCost()
    {
        bool isSave = false;

        // Each level up to 2 refunds its own cost: level 2 returns boostCost[0] and boostCost[1],
        // level 1 only boostCost[0], and level 0 nothing. Slow is handled the same way below.
        for (int i = 1; i <= 2; i++)
        {
            if (gameData.GetBoostLevel("zoom") >= i)
            {
                isSave = true;
                userData.AddCost(BoostStatic.dict["zoom"].boostCost[i - 1]);
            }
        }

        for (int i = 1; i <= 2; i++)
        {
            if (gameData.GetBoostLevel("slow") >= i)
            {
                isSave = true;
                userData.AddCost(BoostStatic.dict["slow"].boostCost[i - 1]);
            }
        }
        // A refunded boost is gone, so its cost comes back once.
        gameData.ResetBoostLevel();

        return isSave;
    }
    #endregion

}
