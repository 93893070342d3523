using System;
using System.Collections.Generic;
using UnityEngine;

// One competitor's shots on the scoreboard (GameData.scoreboardList: 0 = player).
[Serializable]
public class ScoreData
{
    public string playerName;
    // Shots in the current block (reset between final/versus blocks); negative = eliminated.
    public int shotCount;
    public float lastShotTime;
    // Raw shot scores since the last StackCurrentScore.
    public List<float> scoreList = new List<float>();

    DCGameMode gameMode;
    bool wholeRings;
    float stackedScore;

    // wholeRings: qualifying rounds count whole rings (10.7 scores 10); finals and versus keep
    // the decimal.
    public ScoreData(string playerName, DCGameMode gameMode, bool wholeRings)
    {
        this.playerName = playerName;
        this.gameMode = gameMode;
        this.wholeRings = wholeRings;
    }

    public void SetScore(float score)
    {
        // An eliminated competitor takes no more shots.
        if (shotCount < 0) return;
        scoreList.Add(score);
        shotCount++;
        lastShotTime = Time.time;
    }

    // Moves the shots so far into the kept total and starts a new list (shoot-off).
    public void StackCurrentScore()
    {
        stackedScore = GetTotalScore();
        scoreList.Clear();
    }

    // Rounded to one decimal so equal scores compare equal.
    public float GetTotalScore()
    {
        double total = stackedScore;
        for (int i = 0; i < scoreList.Count; i++)
        {
            total += ProperScore(scoreList[i]);
        }
        return (float)Math.Round(total, 1);
    }

    // Score of shot `shotNum` of the current block (0 if not shot).
    public float GetProperScore(int shotNum)
    {
        int index = ShotIndex(shotNum);
        return index < 0 ? 0f : ProperScore(scoreList[index]);
    }

    // Perfect: 10.5 and over on a paper target, a direct hit (2) on a clay.
    public bool IsPerfectShot(int shotNum)
    {
        int index = ShotIndex(shotNum);
        return index >= 0 && scoreList[index] >= (gameMode == DCGameMode.ShotGun ? 2f : DCConst.airRiflePerfectShot);
    }

    int ShotIndex(int shotNum)
    {
        int index = scoreList.Count - shotCount + shotNum;
        return (shotNum < 0 || shotNum >= shotCount || index < 0) ? -1 : index;
    }

    // A clay counts 1 when hit (2 direct, 1 within the cone).
    float ProperScore(float score)
    {
        if (gameMode == DCGameMode.ShotGun) return score > 0f ? 1f : 0f;
        return wholeRings ? Mathf.Floor(score) : score;
    }
}
