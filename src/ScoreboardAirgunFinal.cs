/*
 * Shows the final-round airgun board for six players, each with a total score and two shot
 * markers. The final-score event passes a player index, so each redraw touches one player only.
 * Player names are filled in once, on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardAirgunFinal : MonoBehaviour
{
	public GameObject[] shotCountObj;
	public Text[] nameText;
	public Text[] scoreText;

	void OnEnable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction += UpdateUI;
		ResetAllShotCount ();
        // The count of six is fixed, so scoreText needs at least six entries, shotCountObj at
        // least twelve, and scoreboardList at least six.
        for (int i = 0; i < 6; i++) {
			UpdateUI (i);
		}
		for (int i = 0; i < nameText.Length; i++) {
			nameText [i].text = DataClass.Instance.gameData.scoreboardList [i].playerName;
		}
	}

	void OnDisable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

		DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction -= UpdateUI;
	}

	void ResetAllShotCount ()
	{
		for (int i = 0; i < shotCountObj.Length; i++) {
			shotCountObj [i].SetActive (false);
		}
	}

	void UpdateUI (int playerIndex)
	{
		GameData data = DataClass.Instance.gameData;
		
		scoreText [playerIndex].text = data.scoreboardList [playerIndex].GetTotalScore ().ToString ("0.0");
		// A negative shotCount turns that player's total red.
		scoreText [playerIndex].color = data.scoreboardList [playerIndex].shotCount < 0 ? Color.red : Color.white;

		for (int i = 0; i < 2; i++) {
			// Markers are laid out two per player, so player 2 uses indices 4 and 5. A marker
			// shows only when that shot index is below shotCount.
			shotCountObj[i + playerIndex * 2].SetActive(i < data.scoreboardList[playerIndex].shotCount);
			shotCountObj[i + playerIndex * 2].GetComponent<Image>().color = data.scoreboardList[playerIndex].IsPerfectShot(i) ? Color.yellow : Color.white;
		}
	}
}
