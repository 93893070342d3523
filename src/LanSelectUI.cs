/*
 * Highlights the active language entry and lets a button change the language. Other open option
 * text is refreshed after a change, and the settings are saved when the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanSelectUI : MonoBehaviour {

    [System.Serializable]
    public class LanEntity {
        public string id;
        public Image bgImage;
    }

    public LanEntity[] lanEntity;

    void OnEnable() {
        UpdateUI();
    }

    void UpdateUI() {
        for (int i = 0; i < this.lanEntity.Length; i++) {
            if (this.lanEntity[i].id == SettingData.Instance.language) {
                this.lanEntity[i].bgImage.color = Color.white;
            } else {
                // Entries not selected stay visible at 30% alpha.
                this.lanEntity[i].bgImage.color = new Color(1, 1, 1, 0.3f);

            }
        }

        
        OptionUI optionUI = FindObjectOfType<OptionUI>();
        if (optionUI != null) {
            // SendMessage reaches OptionUI's private UpdateUI, so its language name follows the
            // change.
            optionUI.gameObject.SendMessage("UpdateUI");
        }
    }

    public void ButtonAct_Select(string code) {
        // The setting and Localization.language are both updated before the refresh, so the
        // highlight and the text agree.
        SettingData.Instance.language = code;
        Localization.language = SettingData.Instance.language;
        UpdateUI();
    }

    void OnDisable() {
        if (SettingData.Instance == null) {
            return;
        }
        SettingData.Instance.SaveSetting();
    }
}
