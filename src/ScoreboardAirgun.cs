/*
 * Keeps the in-stage airgun scoreboard in step with the game data. While it is enabled, each
 * score-change event redraws the per-shot scores, the current-shot highlight and the total against
 * the stage target. Mission markers are hidden on every enable and are then switched on one at a
 * time through SetMarkMissionSpec.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardAirgun : MonoBehaviour
{
	public Text[] scoreText;
	public Text totalScoreText;
	public DCSelect currentShotSelect;
	public GameObject[] missionSpecScoreMarker;

	SeasonStatic seasonData;

	void OnEnable ()
	{

		if (!StartFlag.isStart || DataClass.Instance == null)
			return;			
		
		// The handler is removed again in OnDisable under the same guard, so enabling the board
		// again does not stack a second handler.
		DataClass.Instance.gameData.OnScoreDataChange.OnAction += UpdateUI;

		for (int i = 0; i < missionSpecScoreMarker.Length; i++) {
			missionSpecScoreMarker [i].SetActive (false);
		}

		UpdateUI ();
	}

	void OnDisable ()
	{
		
		if (!StartFlag.isStart || DataClass.Instance == null)
			return;
		
		DataClass.Instance.gameData.OnScoreDataChange.OnAction -= UpdateUI;
	}

	public void SetMarkMissionSpec (int markerIndex)
	{
		if (missionSpecScoreMarker == null)
			return;
		// An out-of-range marker index is ignored instead of throwing.
		if (markerIndex < 0 || markerIndex >= missionSpecScoreMarker.Length)
			return;

		missionSpecScoreMarker [markerIndex].SetActive (true);
	}

	void UpdateUI ()
	{
		// Set value.
		GameData data = DataClass.Instance.gameData;
		float totalScore = data.GetTotalScore ();
		
		for(int i = 0; i < scoreText.Length; i++)
		{
			// Only shots already fired get a slot. For example, with currentShotCount 3, slots 0–2
			// show their scores and every later slot is hidden.
			if(i < data.currentShotCount)
			{
				scoreText[i].gameObject.SetActive(true);
				// Scores come from scoreboardList[0], the entry this board treats as the player's.
				scoreText[i].text = data.scoreboardList[0].GetProperScore(i).ToString("0");
				scoreText[i].color = data.scoreboardList[0].IsPerfectShot(i) ? Color.yellow : Color.white;
			} else
			{
				scoreText[i].gameObject.SetActive(false);
			}
		}
		currentShotSelect.Select (data.currentShotCount, false);
		totalScoreText.text = string.Format("{0}<color=yellow><size=30>/{1}</size></color>", totalScore, data.currentSeasonStatic.GetTargetScore(DataClass.Instance.userData.GetRecentStageNum()));
	}

    
}
