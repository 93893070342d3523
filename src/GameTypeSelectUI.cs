/*
 * Toggles the game type between single play and versus play. The tab shows the type, and the state
 * machine receives a matching event.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTypeSelectUI : MonoBehaviour {
    public DCTab typeTab;
	void OnEnable () {
        if (DataClass.Instance == null || !StartFlag.isStart) {
            return;
        }
        UpdateUI();
	}
   
    /// <summary>
    /// Tab 1 marks versus play and tab 0 marks single play.
    /// </summary>
    void UpdateUI() {
        GameData gameData = DataClass.Instance.gameData;
        if (gameData.gameType == GameData.GameType.vsGame) {
            typeTab.TabSelect(1);
        } else {
            typeTab.TabSelect(0);
        }
    }

    /// <summary>
    /// From versus, switching back is refused while isVSPlay is set.
    /// </summary>
    public void ButtonAct_Select() {
        GameData gameData = DataClass.Instance.gameData;
        if (gameData.gameType == GameData.GameType.vsGame) {
            if (!gameData.isVSPlay) {
                gameData.gameType = GameData.GameType.singleGame;
                // The tab is refreshed before the state event is sent. The event name follows
                // selectedGameMode, and a mode outside the three sends nothing.
                UpdateUI();
                if (gameData.selectedGameMode == DCGameMode.AirGun) {
                    GameControl.Instance.fsm.SendEvent("AIRGUN");
                } else if (gameData.selectedGameMode == DCGameMode.ShotGun) {
                    GameControl.Instance.fsm.SendEvent("SHOTGUN");
                } else if (gameData.selectedGameMode == DCGameMode.AirPistol) {
                    GameControl.Instance.fsm.SendEvent("AIRPISTOL");
                }

                // User data is saved only when ResotoreBoostCost reports true.
                if (DataClass.Instance.ResotoreBoostCost()) {
                    DataClass.Instance.SaveUserData();
                }
            }
        } else {
            // isVSPlay is cleared on entry, so a later press can return to single play until
            // something sets the flag again.
            gameData.isVSPlay = false;
            gameData.gameType = GameData.GameType.vsGame;
            UpdateUI();
            GameControl.Instance.fsm.SendEvent("VS");
        }
    }
}
