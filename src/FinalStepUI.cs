/*
 * Sets the shot label for the final step to the next shot number. The value is currentShotCount
 * plus one, so a count of 4 shows "SHOT 5".
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalStepUI : MonoBehaviour {

    public Text shotCountText;
    void OnEnable() {
        if (!StartFlag.isStart || DataClass.Instance == null) {
            return;
        }
        UpdateUI();
        
    }

    /// <summary>
    /// Reads the mode from userData.recentGameMode. AirGun, ShotGun and AirPistol all use the same
    /// one-based count. Any other mode leaves the label unchanged.
    /// </summary>
    void UpdateUI() {

        switch (DataClass.Instance.userData.recentGameMode) {
            case DCGameMode.AirGun:
                this.shotCountText.text = 
                    string.Format("SHOT<size=80><color=#FF4638> {0}</color></size>", DataClass.Instance.gameData.currentShotCount + 1);
                break;
            case DCGameMode.ShotGun:
                this.shotCountText.text = 
                    string.Format("SHOT<size=80><color=#FF4638> {0}</color></size>", DataClass.Instance.gameData.currentShotCount + 1);
                break;
            case DCGameMode.AirPistol:
                this.shotCountText.text = 
                    string.Format("SHOT<size=80><color=#FF4638> {0}</color></size>", DataClass.Instance.gameData.currentShotCount + 1);
                break;
        }
    }
}
