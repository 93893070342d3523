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

	void UpdateHeart (int num)
	{
		for(int i = 0; i < lifeHeartObj.Length; i++)
		{
			// Shows the first num hearts. Zero or less hides all, and num at or above the array
			// length shows all.
			lifeHeartObj[i].SetActive(num > i);
		}
	}

	void UpdateTotalScore()
	{
		totalScoreText.text = DataClass.Instance.gameData.GetTotalScore().ToString();
	}
}
