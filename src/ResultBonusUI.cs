/*
 * Shows the bonus stage result, including score, reward, sound, fireworks and the record mark. It
 * then chooses between a next-stage button and a button saying play cannot continue. On the stage
 * just before a final, it also shows stars gathered against the star limit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResultBonusUI : MonoBehaviour {

    public Text scoreText;
    public Text rewardText;
    public GameObject newRecordMarkObj;
    public GameObject nextBtnObj;
    public GameObject cantContineBtnObj;
    public Text starGatherText;
    public GameObject ptcFirework;
    void OnEnable() {
        if (!StartFlag.isStart || DataClass.Instance == null) {
            return;
        }
        UpdateUI();
    }

    void UpdateUI() {
        UserData userData = DataClass.Instance.userData;
        GameData gameData = DataClass.Instance.gameData;
        List<StageData> stageData = gameData.currentSeasonData.stageList;

        float totalScore = gameData.GetTotalScore();
        scoreText.text = string.Format("x{0}", totalScore.ToString());
        // Reward is the total score times the per-score reward for the stage's tryNum.
        rewardText.text = (totalScore * AppData.Instance.GetRewardForBonusStage(DataClass.Instance.gameData.currentStageData.tryNum)).ToString();
        
        DCUtility.SoundPopAtOrigin(totalScore > 0 ? "win2" : "failed", false);
        this.ptcFirework.SetActive(totalScore > 0);
        
        // The Count check keeps the index inside stageList before the next stage's isPlayable flag
        // is read.
        bool isPlayNext = stageData.Count > userData.GetRecentStageNum() + 1 && stageData[userData.GetRecentStageNum() + 1].isPlayable;
        nextBtnObj.SetActive(isPlayNext);
        cantContineBtnObj.SetActive(!isPlayNext);

        // Runs only when the next stage is locked and its number mod DCConst.matchSize is 9.
        if (!isPlayNext && ((userData.GetRecentStageNum() + 1) % DCConst.matchSize == 9)) {
            int finalStarLimit = SeasonStatic.GetSeasonStatic(gameData.selectedGameMode, gameData.selectedSeason).
                finalStarLimit[(userData.GetRecentStageNum() + 1) / DCConst.matchSize];
            int currentGatheredStar = StageData.GetTotalStarInMatch(stageData, (userData.GetRecentStageNum() + 1) / DCConst.matchSize);
            this.starGatherText.text = string.Format("{0}<size=36>/{1}</size>", currentGatheredStar, finalStarLimit);
        }

        newRecordMarkObj.SetActive(DataClass.Instance.gameData.lastGameBreakRecord);
    }

    public void ButtonAct_CantContinue() {
        Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
        // The dialog shows a star sprite with a single "yes" button and no callback.
        dlg.Init(string.Empty, SpriteProvider.Instance.GetSprite("star-big")
            , Localization.Get("notEnoughStar"), "yes", string.Empty, null, false);
    }

    public void BackEvent() {
        GameControl.Instance.fsm.SendEvent("EXIT_GAME");
    }
}
