using UnityEngine;
using UnityEngine.UI;


public class ScoreboardBonus : MonoBehaviour 
{
	public GameObject[] lifeHeartObj;
	public Text totalScoreText;

	void OnEnable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        // No initial draw happens here. Hearts and total update only when these events fire.
        DataClass.Instance.gameData.OnBonusGameHeartChange.OnAction += UpdateHeart;
        DataClass.Instance.gameData.OnScoreDataChange.OnAction += UpdateTotalScore;
	}

	void OnDisable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

        DataClass.Instance.gameData.OnBonusGameHeartChange.OnAction -= UpdateHeart;
        DataClass.Instance.gameData.OnScoreDataChange.OnAction -= UpdateTotalScore;
	}

	void UpdateHeart (int heartCount)
	{
		for(int i = 0; i < lifeHeartObj.Length; i++)
		{
			// Shows the first heartCount hearts. Zero or less hides all, and a count at or above the array
			// length shows all.
			lifeHeartObj[i].SetActive(heartCount > i);
		}
	}

	void UpdateTotalScore()
	{
		totalScoreText.text = DataClass.Instance.gameData.GetTotalScore().ToString();
	}
}
