/*
 * Fills the in-game bottom bar once per enable. In a single game, the stage type chooses between a
 * qualifying label with season and level plus mission slots, a bonus game label, and a final round
 * label; the reward cost is hidden. Any other game type shows the current match reward and either
 * a random battle or a versus label. The back action and the pause button both open the in-game
 * pause.
 */
using UnityEngine;

public class BottomInGameUI : MonoBehaviour {

    public UnityEngine.UI.Text stageNumText;
    public GameObject missionSlotAnchor;

    public GameObject rewardCostAnchor;
    public DCCostControl rewardCost;

    void OnEnable()
    {

        if (!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        UpdateUI();

    }

    void UpdateUI () {

        if (DataClass.Instance.gameData.gameType == GameData.GameType.singleGame)
        {

            int stageType = DataClass.Instance.GetStageType();
            rewardCostAnchor.SetActive(false);
            switch (stageType)
            {
                case 0:
                    missionSlotAnchor.SetActive(true);

                    // The level is the position within the match, plus one, and positions above 3
                    // are shown one lower. For example, with matchSize 5, stage 7 gives level 3
                    // and stage 8 gives 4-1 = 3.
                    int level = DataClass.Instance.userData.GetRecentStageNum() % DCConst.matchSize + 1;
                    if (level > 3)
                    {
                        level--;
                    }

                    // Each block of matchSize stages is one season, counted from 1.
                    int season = DataClass.Instance.userData.GetRecentStageNum() / DCConst.matchSize + 1;

                    stageNumText.text = string.Format("{0} {1}-{2}", Localization.Get("qualify"),
                                                                        season, level);
                    break;

                case 1:
                    missionSlotAnchor.SetActive(false);
                    stageNumText.text = Localization.Get("bonusGame");
                    break;

                case 2:
                    // season is declared in case 0. The switch shares one scope, so here it is
                    // only assigned.
                    season = DataClass.Instance.userData.GetRecentStageNum() / DCConst.matchSize + 1;

                    missionSlotAnchor.SetActive(false);
                    stageNumText.text = string.Format("{0} {1}",
                        Localization.Get("finalRound"),
                        season);
                    break;

            }
        } else
        {
            rewardCostAnchor.SetActive(true);
            rewardCost.Cost = DataClass.Instance.GetCurrentMatchReward();

            missionSlotAnchor.SetActive(false);
            if (DataClass.Instance.gameData.isRandomBattleMode)
            {
                stageNumText.text = Localization.Get("randomBattle");
            } else
            {
                stageNumText.text = Localization.Get("vsPlay");
            }
        }

    }

    void BackEvent()
    {
        ButtonAct_Pause();
    }

    public void ButtonAct_Pause()
    {

        // Pause is ignored when no sub-game controller exists.
        if (SubGameControl.Instance == null)
        {
            return;
        }

        SubGameControl.Instance.PopInGamePause(true);
    }
}
