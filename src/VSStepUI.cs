/*
 * Styles the versus step panel. In shoot-off mode it shows shoot-off colors, the "shootOff" text
 * and the next shot number. Otherwise it shows normal colors, "ready" and "BATTLE".
 */
using UnityEngine;
using UnityEngine.UI;

public class VSStepUI : MonoBehaviour {
    public Text shotCountText;
    public Text readyText;
    public Image bgImage;
    public Color normalColor;
    public Color shootOffColor;
    public Color normalTextColor;
    public Color shootOffTextColor;
    
    void OnEnable() {
        if (!StartFlag.isStart || DataClass.Instance == null) {
            return;
        }
        UpdateUI();
        
    }

    void UpdateUI() {
        GameData gameData = DataClass.Instance.gameData;
        this.bgImage.color = gameData.IsShootOffMode ? this.shootOffColor : this.normalColor;
        this.readyText.text = Localization.Get(gameData.IsShootOffMode ? "shootOff" : "ready");

        this.shotCountText.color = gameData.IsShootOffMode ? this.shootOffTextColor : this.normalTextColor;
        if (gameData.IsShootOffMode) {
        this.shotCountText.text = 
            string.Format("SHOT<size=80><color=#FFee55> {0}</color></size>",  DataClass.Instance.gameData.currentShotCount + 1);
        } else {
            this.shotCountText.text = string.Format("BATTLE");
        }
    }
}
