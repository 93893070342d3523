/*
 * Picks the pause info page on enable: page 3 for versus games, and otherwise the page numbered by
 * the current stage type. Nothing happens before startup.
 */
using UnityEngine;

public class GamePauseUI : MonoBehaviour
{
    public DCTab pauseInfoTab;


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
        if (DataClass.Instance.gameData.gameType == GameData.GameType.vsGame)
        {
            pauseInfoTab.TabSelect(3);
        }
        else
        {
            pauseInfoTab.TabSelect(DataClass.Instance.GetStageType());
        }

    }
}
