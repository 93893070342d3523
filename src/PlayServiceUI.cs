/*
 * Drives the game service panel. It covers sign-in and sign-out, cloud save and load behind a
 * confirmation, and the leaderboard and achievement screens. Each of these needs an authenticated
 * player, or a toast asks the user to log in.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayServiceUI : MonoBehaviour {
    public DCTabSelect loginSelect;
    void OnEnable() {
        UpdateUI();
    }

    public  void  UpdateUI () {
        // Tab 0 means signed in and tab 1 means signed out.
        loginSelect.TabSelect( (GameServiceManager.Instance.IsAuthenticated()) ? 0 : 1 );
    }

    public void ButtonAct_LogIn () {
        // socialLogin 0 is kept in both SettingData and PlayerPrefs. LoadSceneUI then tries
        // sign-in on the next launch.
        SettingData.Instance.socialLogin = 0;
        PlayerPrefs.SetInt("socialLogin", 0);
        GameServiceManager.Instance.SignIn((success) => {
            // On failure the panel shows a no-connection toast and stays in the signed-out tab.
            if (!success) {
                ToasterMessage.Instance.SetSimpleMessage(Localization.Get("noConnect"), "pop");
                loginSelect.TabSelect(1);
            } else {
                loginSelect.TabSelect(0);
            }
        });
    }
    public void ButtonAct_Logout() {
        // socialLogin 1 makes LoadSceneUI skip sign-in on later launches.
        SettingData.Instance.socialLogin = 1;
        PlayerPrefs.SetInt("socialLogin", 1);
        GameServiceManager.Instance.SignOut();
        loginSelect.TabSelect(1);
    }
    public void ButtonAct_CloudSave() {
        if (GameServiceManager.Instance.IsAuthenticated()) {
            // A dialog is created under "UIAnchor". Only a Yes result runs the cloud save, and any
            // other result does nothing.
            Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
            dlg.Init(string.Empty, null, Localization.Get("cloudSaveDec"), Localization.Get("yes"), Localization.Get("no"), (selectNum) => {
                if (selectNum == (int)DialogueResult.Yes) {
                    GameServiceManager.Instance.CloudSave();
                }
            }, false);
        } else {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
        }
    }

    public void ButtonAct_CloudLoad() {
        if (GameServiceManager.Instance.IsAuthenticated()) {
            // The same confirmation flow is used for the cloud load.
            Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchor").GetComponent<Dialogue>();
            dlg.Init(string.Empty, null, Localization.Get("cloudLoadDec"), Localization.Get("yes"), Localization.Get("no"), (selectNum) => {
                if (selectNum == (int)DialogueResult.Yes) {
                    GameServiceManager.Instance.CloudLoad();
                }
            }, false);
        } else {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
        }
    }
    public void ButtonAct_Leaderboard() {
        if (GameServiceManager.Instance.IsAuthenticated()) {
            GameServiceManager.Instance.ShowLeaderboardUI(null);
        } else {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
        }
    }

    public void ButtonAct_Achievement() {
        if (GameServiceManager.Instance.IsAuthenticated()) {
            GameServiceManager.Instance.ShowAchievementsUI();
        } else {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("pleaseLogin"), "pop");
        }
    }
}
