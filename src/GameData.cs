using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// State of the current game and round (DataClass.gameData).
[Serializable]
public class GameData
{
    public enum GameType { singleGame, vsGame }
    public enum GameState { Ready, Play, Result }

    public GameType gameType;
    public GameState gameState;
    public DCGameMode selectedGameMode;
    public int selectedSeason;
    [NonSerialized] public SeasonStatic currentSeasonStatic;
    public SeasonData currentSeasonData;
    public StageData currentStageData;
    public CharacterData playerData;
    public CharacterData vsPlayerData;

    public bool isVSPlay;
    public bool isVSReady;
    public bool isRandomBattleMode;
    public int MatchRewardIndex;
    public bool gamePlayIsConfirmed;
    public bool isLoadingPage;
    public bool lastGameBreakRecord;
    public bool newGoldAcquire;

    public int currentShotCount;
    public int noHitCount;
    public float lastPlayerScore;
    public int bonusGameHeart;
    public List<ScoreData> scoreboardList = new List<ScoreData>();
    // Player's hits on the paper target, offset from the centre (TargetScore).
    public List<Vector2> airGunTargetPosition = new List<Vector2>();

    Dictionary<string, int> boostLevel = new Dictionary<string, int>();
    bool isShootOffMode;

    [NonSerialized] public Camera mainCam;
    [NonSerialized] public Camera scopeCam;
    [NonSerialized] public Transform currentAimpoint1;
    [NonSerialized] public ScopeAimTime scopeTime;
    [NonSerialized] public ZoomCamera zoomCam;
    [NonSerialized] public GameObject currentCharObj;
    [NonSerialized] public GameObject current1stCharObj;
    [NonSerialized] public CharOutfit currentCharOutfit;
    [NonSerialized] public CharOutfit currentChat1stOutfit;
    [NonSerialized] public GameObject[] currentTargetObj;

    [NonSerialized] public DCAction OnScoreDataChange;
    [NonSerialized] public DCAction<int> OnScoreDataFinalChange;
    [NonSerialized] public DCAction<bool> OnShootOffModeChange;
    [NonSerialized] public DCAction<int> OnBonusGameHeartChange;
    [NonSerialized] public DCAction<string, int> OnBoostLevelChange;

    public bool IsShootOffMode
    {
        get { return isShootOffMode; }
        set { isShootOffMode = value; OnShootOffModeChange.doAction(isShootOffMode); }
    }

    public int GetBoostLevel(string boostId)
    {
        int level;
        return boostLevel.TryGetValue(boostId, out level) ? level : 0;
    }

    public void SetBoostLevel(string boostId, int level)
    {
        boostLevel[boostId] = level;
        OnBoostLevelChange.doAction(boostId, level);
    }

    public void ResetBoostLevel()
    {
        foreach (string boostId in boostLevel.Keys.ToList())
        {
            if (boostLevel[boostId] != 0) SetBoostLevel(boostId, 0);
        }
    }

    // New scoreboard for the round: the player, plus the rival in versus or five rivals in a final.
    public void SetupScoreList()
    {
        int stageType = DataClass.Instance.GetStageType();
        bool isVS = gameType == GameType.vsGame;
        bool wholeRings = !isVS && stageType != 2;
        int count = isVS ? 2 : (stageType == 2 ? 6 : 1);

        scoreboardList = new List<ScoreData>();
        airGunTargetPosition.Clear();
        for (int i = 0; i < count; i++)
        {
            CharacterData data = i == 0 ? playerData : (isVS ? vsPlayerData : new CharacterData(true));
            scoreboardList.Add(new ScoreData(data != null ? data.name : string.Empty, selectedGameMode, wholeRings));
        }
    }

    // Next block of a final or versus round; eliminated competitors stay out.
    public void ResetShotCount()
    {
        foreach (ScoreData score in scoreboardList)
        {
            if (score.shotCount >= 0) score.shotCount = 0;
        }
    }

    public void SetPlayerScore(float score)
    {
        lastPlayerScore = score;
        scoreboardList[0].SetScore(score);

        // A miss in a bonus stage costs a heart.
        if (score <= 0f && gameType == GameType.singleGame && DataClass.Instance.GetStageType() == 1)
        {
            bonusGameHeart--;
            OnBonusGameHeartChange.doAction(bonusGameHeart);
        }
    }

    public void SetRivalScore(float score, int index)
    {
        scoreboardList[index].SetScore(score);
        OnScoreDataFinalChange.doAction(index);
    }

    public float GetTotalScore()
    {
        return scoreboardList[0].GetTotalScore();
    }

    // Player's perfect shots (sic).
    public int GetPerpectShotCount()
    {
        ScoreData player = scoreboardList[0];
        int count = 0;
        for (int i = 0; i < player.shotCount; i++)
        {
            if (player.IsPerfectShot(i)) count++;
        }
        return count;
    }

    // Player's shots scoring exactly `spec` (sic).
    public int GetSpedScoreCount(int spec)
    {
        ScoreData player = scoreboardList[0];
        int count = 0;
        for (int i = 0; i < player.shotCount; i++)
        {
            if (player.GetProperScore(i) == spec) count++;
        }
        return count;
    }

    // Longest run of the player's shots scoring exactly `spec`.
    public int GetContinuedSpecScoreCount(int spec)
    {
        ScoreData player = scoreboardList[0];
        int run = 0, best = 0;
        for (int i = 0; i < player.shotCount; i++)
        {
            run = player.GetProperScore(i) == spec ? run + 1 : 0;
            best = Mathf.Max(best, run);
        }
        return best;
    }

    // Doubles (shots 2n and 2n+1) with both shots perfect.
    public int GetPerfectDoubleCount()
    {
        ScoreData player = scoreboardList[0];
        int count = 0;
        for (int i = 0; i + 1 < player.shotCount; i += 2)
        {
            if (player.IsPerfectShot(i) && player.IsPerfectShot(i + 1)) count++;
        }
        return count;
    }

    // Place in the elimination final: 1 + the rivals still in. The round ends when the player is
    // eliminated (placing as the number still in) or is the last one left.
    public int GetPlayerFinalRank()
    {
        int rank = 1;
        for (int i = 1; i < scoreboardList.Count; i++)
        {
            if (scoreboardList[i].shotCount >= 0) rank++;
        }
        return rank;
    }
}
