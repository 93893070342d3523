/*
 * Ranks the scoreboard on enable and fills the rank slots in order. Records are sorted by total
 * score, highest first, with ties broken by the earlier last shot time. Entry 0 is marked as the
 * player's slot. The sorted list needs at least as many records as there are slots.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class RankListUI : MonoBehaviour {

    public RankSlotUI[] rankSlot;

    private List<RankRecord> rankRecord;

    private int playerRank;

    void OnEnable()
    {

        GameData gameData = DataClass.Instance.gameData;

        rankRecord = new List<RankRecord>();

        for (int index = 0; index < gameData.scoreboardList.Count; index++)
        {
            rankRecord.Add(new RankRecord(index,
                gameData.scoreboardList[index].GetTotalScore(), 
                gameData.scoreboardList[index].lastShotTime));
        }

        // For example, (A 10), (B 9.5 at 2s) and (C 9.5 at 3s) are ranked A, B, C.
        rankRecord = rankRecord.OrderByDescending(kp => kp.score).ThenBy(kp => kp.shotTime).Select(kp => kp).ToList();

        for (int index = 0; index < rankRecord.Count; index++)
        {
            // This records the player's zero-based place in the sorted order.
            if (rankRecord[index].index == 0)
            {
                playerRank = index;
                break;
            }
        }

        UpdateUI();
    }

    void UpdateUI()
    {

        for (int i = 0; i < rankSlot.Length; i++)
        {
            rankSlot[i].Init(rankRecord[i].index, rankRecord[i].index == 0);
        }

    }

    /// <summary>
    /// A RankRecord holds a scoreboard index with the two sort keys, so slots can look the entry up
    /// again.
    /// </summary>
    private class RankRecord
    {

        public int index;
        public float score;
        public float shotTime;

        public RankRecord(int _index, float _score, float _shotTime)
        {

            index = _index;
            score = _score;
            shotTime = _shotTime;
        }

    }
}
