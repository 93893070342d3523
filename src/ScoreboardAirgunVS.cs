/*
 * Drives the two-player airgun versus scoreboard. On enable it subscribes to the score and
 * shoot-off events, draws both totals and marker sets, and fills in names, profile icons and
 * flags. It then turns shoot-off off and hides every marker. The isShootOffMode field, set only
 * through UpdateModeUI, decides which block of markers later redraws use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardAirgunVS : MonoBehaviour
{
	public GameObject[] shotCountObj;
	public Text playerNameText;
    public Image playerIconImage;
    public Image playerFlagImage;
    public Text vsNameText;
    public Image vsIconImage;
    public Image vsFlagImage;
    public Text[] scoreText;
	public GameObject shootOffModeMark;

	bool isShootOffMode;

	void OnEnable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        // The mode is cleared before the first redraw so that those calls use the six-marker
        // layout.
        isShootOffMode = false;
		DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction += UpdateUI;
		DataClass.Instance.gameData.OnShootOffModeChange.OnAction += UpdateModeUI;
		for (int i = 0; i < 2; i++) {
			UpdateUI (i);
		}
        
		playerNameText.text = DataClass.Instance.gameData.playerData.name;
        playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");
        playerFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));

		vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
        vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
        vsFlagImage.sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode));

        // This runs after the initial UpdateUI calls, and ResetAllShotCount then hides every
        // marker those calls switched on. Markers therefore reappear only when score events
        // arrive.
        UpdateModeUI (false);
		ResetAllShotCount ();
    }

	void OnDisable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        DataClass.Instance.gameData.OnScoreDataFinalChange.OnAction -= UpdateUI;
		DataClass.Instance.gameData.OnShootOffModeChange.OnAction -= UpdateModeUI;
	}

	void ResetAllShotCount ()
	{
		for (int i = 0; i < shotCountObj.Length; i++) {
			shotCountObj [i].SetActive (false);
		}
	}

	/// <summary>
	/// The parameter shadows the field, so the assignment below needs this.
	/// </summary>
	void UpdateModeUI (bool isShootOffMode)
	{
		shootOffModeMark.SetActive(isShootOffMode);
		this.isShootOffMode = isShootOffMode;
	}

	void UpdateUI (int playerIndex)
	{
		GameData data = DataClass.Instance.gameData;
		
		scoreText [playerIndex].text = data.scoreboardList [playerIndex].GetTotalScore ().ToString ("0.0");
		scoreText [playerIndex].color = data.scoreboardList [playerIndex].shotCount < 0 ? Color.red : Color.white;

		// Markers 0–11 are six regular markers per player, with player 1 starting at 6. Markers
		// 12–15 are two shoot-off markers per player. Each mode hides the other block for the same
		// player.
		if (this.isShootOffMode) {
			for (int i = 0; i < 6; i++) {
				shotCountObj [i + playerIndex * 6].SetActive (false);
			}

			for (int i = 0; i < 2; i++) {
				// In shoot-off only the first two shots count. For example, shotCount 1 for player
				// 1 lights index 14 and hides index 15.
				shotCountObj [12 + i + playerIndex * 2].SetActive (i < data.scoreboardList [playerIndex].shotCount);
				shotCountObj [12 + i + playerIndex 
					* 2].GetComponent<Image> ().color = data.scoreboardList [playerIndex].IsPerfectShot (i) ? Color.yellow : Color.white;
			}
		} else {
			for (int i = 0; i < 2; i++) {
				shotCountObj [12 + i + playerIndex * 2].SetActive (false);
			}

			for (int i = 0; i < 6; i++) {
				// A marker is yellow when IsPerfectShot holds for that shot index, and white
				// otherwise.
				shotCountObj [i + playerIndex * 6].SetActive (i < data.scoreboardList [playerIndex].shotCount);
				shotCountObj [i + playerIndex 
					* 6].GetComponent<Image> ().color = data.scoreboardList [playerIndex].IsPerfectShot (i) ? Color.yellow : Color.white;
			}
		}			
	}
}
