/*
 * Shows and edits the sound, music, sensitivity and language settings. SettingData holds the
 * values, and they are saved when the panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionUI : DCAnimateClose {
    public Text langaugeNameText;
    public Text sensitiveText;
    public GameObject soundStateMark;
    public GameObject musicStateMark;
    
    public Slider sensitiveSlider;

    void OnEnable() {
        if (SettingData.Instance == null) {
            return;
        }
        UpdateUI();
        // The slider is set from the stored value first, so that OnSensitiveChange writes back and
        // formats that value and not an old slider position.
        sensitiveSlider.value = SettingData.Instance.sensitive;
        OnSensitiveChange();
    }
    void OnDisable() {
        if (SettingData.Instance == null) {
            return;
        }
        SettingData.Instance.SaveSetting();
    }
    private void UpdateUI () {
        // Each display element is null-checked, so a layout can leave any of them out.
        if (soundStateMark != null) {
            soundStateMark.SetActive( SettingData.Instance.effectVolume > 0 );
        }
        if (musicStateMark != null) {
            musicStateMark.SetActive( SettingData.Instance.musicVolume > 0 );
        }

        if (langaugeNameText != null) {
            this.langaugeNameText.text = Localization.Get(SettingData.Instance.language);
        }
    }
    /// <summary>
    /// Effect volume toggles between 0 and 1, and listeners on OnSettingChange get "effect".
    /// </summary>
    public void ButtonAct_Effect () {
        if (SettingData.Instance.effectVolume > 0) {
            SettingData.Instance.effectVolume = 0;
        } else {
            SettingData.Instance.effectVolume = 1;
        }
        UpdateUI();
        SettingData.Instance.OnSettingChange.doAction("effect");
    }

    /// <summary>
    /// Re-runs the format after a language change, so the localized "sensitive" word updates.
    /// </summary>
    void OnLocalize() {
        OnSensitiveChange();
    }

    public void OnSensitiveChange() {
        SettingData.Instance.sensitive = sensitiveSlider.value;
        // The value shows with one decimal, so 1.37 appears as "(1.4)".
        sensitiveText.text = string.Format("{0} <color=yellow>({1:0.0})</color>", Localization.Get("sensitive"), SettingData.Instance.sensitive);
    }

    public void ButtonAct_Music() {
        if (SettingData.Instance.musicVolume > 0) {
            SettingData.Instance.musicVolume = 0;
        } else {
            SettingData.Instance.musicVolume = 1;
        }
        // Music volume toggles between 0 and 1 and is pushed to MusicManager straight away.
        MusicManager.setVolume(SettingData.Instance.musicVolume == 0? 0 :1, 0);
        UpdateUI();
    }
}
