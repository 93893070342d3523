/*
 * Shows the bonus stage reward for the current stage's try count, followed by a size-36 localized
 * coin label, once startup has happened.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusRewardDisplay : MonoBehaviour
{
    public Text rewardText;

    void OnEnable()
    {
        if (!StartFlag.isStart || DataClass.Instance == null)
        {
            return;
        }

        UpdateUI();
    }

    void UpdateUI()
    {
        rewardText.text = string.Format("{0} <size=36>{1}</size>", AppData.Instance.GetRewardForBonusStage(DataClass.Instance.gameData.currentStageData.tryNum), Localization.Get("coin"));
    }
}
