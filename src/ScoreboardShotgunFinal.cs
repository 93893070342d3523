/*
 * Shows the final-round shotgun board for six players, each with a total and four shot markers.
 * The final-score event redraws one player by index, and names are filled in once, on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardShotgunFinal : MonoBehaviour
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
        // The count of six is fixed, so scoreText needs six entries and shotCountObj twenty-four.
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
		
		// Unlike the airgun final board, the total uses default float formatting rather than one
		// decimal.
		scoreText [playerIndex].text = data.scoreboardList [playerIndex].GetTotalScore ().ToString ();
		scoreText [playerIndex].color = data.scoreboardList [playerIndex].shotCount < 0 ? Color.red : Color.white;

		// Markers are laid out four per player, so player 1 uses indices 4–7. A marker is red when
		// GetProperScore is 0 or below. Otherwise it is yellow for a perfect shot and white for
		// any other.
		for (int i = 0; i < 4; i++) {
			shotCountObj[i + playerIndex * 4].SetActive(i < data.scoreboardList[playerIndex].shotCount);
			shotCountObj[i + playerIndex * 4].GetComponent<Image>().color = data.scoreboardList[playerIndex].GetProperScore(i) > 0
				? data.scoreboardList[playerIndex].IsPerfectShot(i) ? Color.yellow : Color.white 
				: Color.red;
		}
	}

	
}
