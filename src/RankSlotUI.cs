/*
 * Shows one scoreboard entry's name and total score to one decimal. Init picks the entry and
 * whether it is the player's, which sets the background color. The score turns red when the
 * entry's shot count is negative.
 */
using UnityEngine;

public class RankSlotUI : MonoBehaviour {

    public UnityEngine.UI.Text nameText;
    public Color playerBgColor;
    public Color rivalBgColor;
    public UnityEngine.UI.Text scoreText;
    public GameObject slotBG;

    private int playerIndex;
    private bool isPlayerSlot;


    public void Init(int index, bool isPlayerSlot = false)
    {

        playerIndex = index;
        this.isPlayerSlot = isPlayerSlot;

        UpdateUI();

    }

    void UpdateUI()
    {

        GameData gameData = DataClass.Instance.gameData;

        nameText.text = gameData.scoreboardList[playerIndex].playerName;


        scoreText.text = gameData.scoreboardList[playerIndex].GetTotalScore().ToString("0.0");
        slotBG.GetComponent<UnityEngine.UI.Image>().color = (isPlayerSlot ? playerBgColor : rivalBgColor);

        // A shotCount of zero or more shows white; only negative values show red.
        scoreText.color = gameData.scoreboardList[playerIndex].shotCount >= 0 ? Color.white : Color.red;

    }
}
