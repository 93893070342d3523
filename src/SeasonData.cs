/*
 * Holds one season's progress: mode, season index, playable flag and its stage records, and starts
 * with stage 0 already playable. Medal and score totals walk the stages in order and stop at the
 * first stage that is not playable, so only the unlocked prefix counts. The static helpers do the
 * same over a list of seasons.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SeasonData {

    public DCGameMode gameMode;
    public int seasonNum;
    public List<StageData> stageList;
    public bool isPlayable;

    public SeasonData(DCGameMode gameMode, int seasonNum, bool isPlayable = false) {

        this.gameMode = gameMode;
        this.seasonNum = seasonNum;
        this.isPlayable = isPlayable;

        stageList = new List<StageData>();
        stageList.Add(new StageData(gameMode, 0, true));

    }

    public int GetMedalCount(int medalNum) {

        if (stageList == null) return 0;

        int count = 0;

        for (int i = 0; i < stageList.Count; i++) {

            // Stops at the first locked stage, even if later stages are marked playable.
            if (!stageList[i].isPlayable) break;

            if (stageList[i].finalRank > 0) {
                // A negative medalNum counts any stage that has a rank; with ranks [1, 2, 0], -1
                // gives 2 and 1 gives 1.
                if (medalNum < 0 || medalNum == stageList[i].finalRank) {
                    count++;
                }
            }
        }

        return count;

    }

    public float GetTotalScore() {

        if (stageList == null) return 0f;

        float total = 0f;

        for (int i = 0; i < stageList.Count; i++) {

            if (!stageList[i].isPlayable) break;

            total += stageList[i].maxScore;
        }

        return total;

    }

    public static float GetTotalScore(List<SeasonData> seasonData) {

        if (seasonData == null) return 0f;

        float total = 0f;

        for (int i = 0; i < seasonData.Count; i++) {

            if (!seasonData[i].isPlayable) break;

            total += seasonData[i].GetTotalScore();
        }

        return total;

    }

    public static SeasonData GetLastPlayableData(List<SeasonData> seasonList) {

        if (seasonList == null) return null;

        SeasonData last = null;

        // Unlike the totals, this scans the whole list and keeps the last playable entry. It
        // returns null when none is playable.
        for (int i = 0; i < seasonList.Count; i++) {
            if (seasonList[i].isPlayable) last = seasonList[i];
        }

        return last;

    }

}
