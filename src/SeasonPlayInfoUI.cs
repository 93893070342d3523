/*
 * Shows the current season number and the total score summed over all playable seasons for one
 * game mode. Prefix and postfix localization keys are optional.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SeasonPlayInfoUI : MonoBehaviour {
    public DCGameMode gameMode;

    public Text seasonNumText;

    public Text totalScoreText;

    public string prefixString;
    public string postfixString;
    void OnEnable(){
        if (DataClass.Instance == null || !StartFlag.isStart) {
            return;
        }
        UpdateUI();
    }
    void OnLocalize() {
        UpdateUI();
    }
    private void UpdateUI() {
        UserData userData = DataClass.Instance.userData;
        List<SeasonData> seasonData = userData.GetSeasonData(gameMode);
        int currentSeasonIndex = 0;
        float totalScore = 0;
        // currentSeasonIndex ends at the last playable season. With none playable, the output is
        // season 1 with a score of 0.
        for (int i = 0; i < seasonData.Count; i++) {
            if (seasonData[i].isPlayable) {
                currentSeasonIndex = i;
                totalScore += seasonData[i].GetTotalScore();
            }
        }
        if (seasonNumText != null) {
            seasonNumText.text = string.Format("{0} {1}", Localization.Get("season"), currentSeasonIndex + 1);
        }
        if (totalScoreText != null) {
            // The score is drawn at 1.2 times the font size. N0 drops decimals and adds group
            // separators, so 12345.6 shows as "12,346" in an en-US culture.
            totalScoreText.text = string.Format("{0}<size={1}>{2:N0}</size> {3}",
                !string.IsNullOrEmpty(prefixString) ? Localization.Get(prefixString) + " " : string.Empty,
                totalScoreText.fontSize * 1.2f, totalScore,
                !string.IsNullOrEmpty(postfixString) ? " " + Localization.Get(postfixString) : string.Empty);
        }
    }
}
