/*
 * Shows the final round number that failed and sends "EXIT_GAME" on back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultFinalFailedUI : MonoBehaviour {
    public Text titleText;
    void OnEnable() {
        UpdateUI();
    }

    void UpdateUI() {
        // Integer division by matchSize makes stage numbers 0 to matchSize - 1 round 1.
        titleText.text = string.Format("{0} {1}", Localization.Get("finalRound"), DataClass.Instance.userData.GetRecentStageNum() / DCConst.matchSize + 1);
    }

    public void BackEvent() {
        GameControl.Instance.fsm.SendEvent("EXIT_GAME");
    }
}
