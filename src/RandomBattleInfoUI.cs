/*
 * Offers a random battle paid for with credit or with a rewarded video. Both ways are blocked
 * while RandomBattleTimerUI still reports time left. Starting a battle records the time, builds
 * the battle data, tells the state machine, and removes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomBattleInfoUI : MonoBehaviour {
    public Text matchRewardText;
    public DCCostControl costControl;
    GameObject myObject;
    void OnEnable() {
        if (DataClass.Instance == null || !StartFlag.isStart) {
            return;
        }
        // myObject is set only when the guard passes, and the kill calls below use it.
        myObject = this.gameObject;
        UpdateUI();
    }

    void UpdateUI() {
        matchRewardText.text = string.Format("x{0}", AppData.Instance.randomBattleMatchReward.amount);
        this.costControl.Cost = AppData.Instance.randomBattleCost;
    }

    public void ButtonAct_CoinPlay() {
        RandomBattleTimerUI timerUI = FindObjectOfType<RandomBattleTimerUI>();
        // Both buttons do nothing unless a timer panel exists and its remaining time is zero.
        if (timerUI == null) {
            return;
        }
        if (timerUI.GetRemainTime() > 0) {
            return;
        }

        UserData userData = DataClass.Instance.userData;
        // Credit is saved only after ConsumeCost succeeds. Without enough credit, a dialog appears
        // and this panel closes.
        if (userData.ConsumeCost(AppData.Instance.randomBattleCost)) {
            DataClass.Instance.SaveUserData();
            StartRandomBattle();
        } else {
            NotEnoughCredit.PopNotEnoughDlg(AppData.Instance.randomBattleCost);
            GameObjectProvider.Instance.KillObject(myObject);
        }
    }

    public void ButtonAct_Play() {
        RandomBattleTimerUI timerUI = FindObjectOfType<RandomBattleTimerUI>();
        if (timerUI == null) {
            return;
        }
        if (timerUI.GetRemainTime() > 0) {
            return;
        }
        if (ADSController.IsVideoReady()) {
            // The "loading" object covers the screen until the video callback returns, whatever
            // the result.
            GameObjectProvider.Instance.StartupObject("loading", null);
            ADSController.ShowVideo((success) => {
                GameObjectProvider.Instance.QuitObject("loading");
                if (success) {
                    StartRandomBattle();
                } else {
                    ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);
                }
            });
        } else {
            ToasterMessage.Instance.SetSimpleMessage("Not yet video.", string.Empty);
        }
    }
    void StartRandomBattle() {
        Debug.Log("StartRandomBattle");
        // The mode flag is set before the state event, so states entered by "RANDOM_BATTLE"
        // already see it.
        DataClass.Instance.gameData.isRandomBattleMode = true;
        // Starts the ten-minute cooldown that RandomBattleTimerUI counts.
        DataClass.Instance.userData.LastRandomBattleTime = System.DateTime.Now.ToOADate();
        DataClass.Instance.MakeRandomBattleData();
        GameControl.Instance.fsm.SendEvent("RANDOM_BATTLE");
        GameObjectProvider.Instance.KillObject(myObject);
    }
}
