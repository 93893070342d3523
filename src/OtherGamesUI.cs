/*
 * Shows the Japanese icon when the language setting is "japanese" and the global icon otherwise.
 */
using UnityEngine;

public class OtherGamesUI : MonoBehaviour {
    public GameObject htowerGlobalIconObj;
    public GameObject htowerJpnIconObj;
    void OnEnable() {
        if (SettingData.Instance.language == "japanese") {
            this.htowerGlobalIconObj.SetActive(false);
            this.htowerJpnIconObj.SetActive(true);
        } else {
            this.htowerGlobalIconObj.SetActive(true);
            this.htowerJpnIconObj.SetActive(false);
        }
    }
}
