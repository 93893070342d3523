/*
 * Redraws the in-stage shotgun board on each score-change event: one coloured mark per fired shot,
 * the current-shot highlight, and the total shown against the stage target score.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardShotgun: MonoBehaviour {
	public GameObject[] scoreMark;
	public Text totalScoreText;
	public DCSelect currentShotSelect;

	void OnEnable()
	{

		if (!StartFlag.isStart ||DataClass.Instance == null)
			return;
        
		DataClass.Instance.gameData.OnScoreDataChange.OnAction += UpdateUI;
		UpdateUI ();
	}

	void OnDisable()
	{
		
		if (!StartFlag.isStart ||DataClass.Instance == null)
			return;
        
		DataClass.Instance.gameData.OnScoreDataChange.OnAction -= UpdateUI;
	}

	void UpdateUI()
	{
		// Set value.
		GameData data = DataClass.Instance.gameData;
		float totalScore = data.GetTotalScore ();

		for(int i = 0; i < scoreMark.Length; i++)
		{
			// A mark shows only for shots already fired, so marks at or beyond currentShotCount
			// are hidden.
			if(i < data.currentShotCount)
			{
				scoreMark[i].gameObject.SetActive(true);

                // 전 슈팅 연기때문에 GetProperScore에서 전 슈팅 까지 체크했기 때문에 이를 보정
				float score = data.scoreboardList[0].scoreList[i];
                // Colour is read from the raw scoreList value. Above 1 gives yellow, above 0 up to
                // 1 gives white, and 0 or below gives red. For example, a value of 1 gives white.
                scoreMark[i].GetComponent<Image>().color = score > 0
					? score > 1
						? Color.yellow 
						: Color.white 
					: Color.red; 
			} else
			{
				scoreMark[i].gameObject.SetActive(false);
			}
		}
		currentShotSelect.Select (data.currentShotCount, false);
		totalScoreText.text = string.Format("{0}<color=yellow><size=30>/{1}</size></color>", totalScore, data.currentSeasonStatic.GetTargetScore(DataClass.Instance.userData.GetRecentStageNum()));
	}
}
