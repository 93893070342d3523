/*
 * Holds one stage's record: mode, number, best score, three missions with clear flags, try count,
 * final rank and playable flag. The constructor rolls mission goals that grow with the stage's
 * position inside its match. Helpers count a stage's stars from its cleared missions, sum stars
 * over one match, and find the last playable stage in a list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageData {

    public DCGameMode gameMode;
    public int stageNum;
    public float maxScore;
    public List<MissionData> missionList;
    public List<bool> missionClearFlag;
    public int tryNum;
    public int finalRank;
    public bool isPlayable;

    public StageData(DCGameMode gameMode, int stageNum, bool isPlayable = false) {

        this.gameMode = gameMode;
        this.stageNum = stageNum;
        this.isPlayable = isPlayable;

        // Position in the match drives every goal range through stageInMatch / 9; Mathf.Lerp
        // clamps that factor to 1.
        int stageInMatch = stageNum % DCConst.matchSize;

        missionList = new List<MissionData>();

        switch (gameMode) {
            case DCGameMode.AirGun:
                // The integer Random.Range excludes its upper bound. At position 0, Lerp gives 2
                // and the goal is always 1; at position 9 it gives 4 and the goal is 1 to 3.
                missionList.Add(new MissionData(MissionData.MissionType.Bullseye, Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2f, 4f, stageInMatch / 9f))), 0));
                // missionValue is 5 to 8. missionValue2 runs from 1 up to 1..5 as the stage
                // advances, and it is the value shown in the mission text.
                missionList.Add(new MissionData(MissionData.MissionType.SpecScore, Random.Range(5, 9), Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2f, 6f, stageInMatch / 9f)))));
                missionList.Add(new MissionData(MissionData.MissionType.TargetScore, 60, 0));
                break;
            case DCGameMode.ShotGun:
                // At position 0 the range is 2..2, so the goal is 2; at position 9 Lerp gives 8
                // and the goal is 2 to 7.
                missionList.Add(new MissionData(MissionData.MissionType.ContinueShot, Random.Range(2, Mathf.RoundToInt(Mathf.Lerp(3f, 8f, stageInMatch / 9f))), 0));
                missionList.Add(new MissionData(MissionData.MissionType.PerfectDouble, Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2f, 5f, stageInMatch / 9f))), 0));
                missionList.Add(new MissionData(MissionData.MissionType.PerfectHit, Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2f, 9f, stageInMatch / 9f))), 0));
                break;
            // Air pistol stages roll the same three missions as air gun stages.
            case DCGameMode.AirPistol:
                missionList.Add(new MissionData(MissionData.MissionType.Bullseye, Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2f, 4f, stageInMatch / 9f))), 0));
                missionList.Add(new MissionData(MissionData.MissionType.SpecScore, Random.Range(5, 9), Random.Range(1, Mathf.RoundToInt(Mathf.Lerp(2f, 6f, stageInMatch / 9f)))));
                missionList.Add(new MissionData(MissionData.MissionType.TargetScore, 60, 0));
                break;
        }

        missionClearFlag = new List<bool>();

        // One clear flag per mission; a mode outside the three cases leaves no missions but still
        // three flags.
        for (int i = 0; i < 3; i++) {
            missionClearFlag.Add(false);
        }

        maxScore = 0f;
        finalRank = 0;

    }

    public int GetStarNum() {

        if (missionClearFlag == null) return 0;

        int count = 0;

        for (int i = 0; i < missionClearFlag.Count; i++) {
            if (missionClearFlag[i]) count++;
        }

        return count;

    }

    public static int GetTotalStarInMatch(List<StageData> stageList, int matchNum) {

        if (stageList == null) return 0;

        // The match covers stages offset to offset + matchSize - 1. Indices past the end of the
        // list are skipped, so a partly built match sums only what exists.
        int offset = matchNum * DCConst.matchSize;
        int total = 0;

        for (int i = 0; i < DCConst.matchSize; i++) {

            if (i + offset >= stageList.Count) break;

            total += stageList[i + offset].GetStarNum();
        }

        return total;

    }

    public static StageData GetLastPlayableData(List<StageData> stageList) {

        if (stageList == null) return null;

        StageData last = null;

        for (int i = 0; i < stageList.Count; i++) {
            // Keeps the last playable entry in the whole list, or returns null if none is
            // playable.
            if (stageList[i].isPlayable) last = stageList[i];
        }

        return last;

    }

}
