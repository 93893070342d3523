using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ResultUI : MonoBehaviour
{
	public Text stageNumText;
	public Text scoreResultText;
	public Text resultText;
	public GameObject newRecordMarkObj;
	public Text rewardText;
	public Text totalScoreText;
	public GameObject nextBtnObj;
	public GameObject ptcFireWork;

	void OnEnable ()
	{
		if (!StartFlag.isStart || DataClass.Instance == null)
			return;
		
		UpdateUI ();
	}

	void UpdateUI ()
	{
		GameData data = DataClass.Instance.gameData;
		UserData userData = DataClass.Instance.userData;
		List<StageData> recentStageDataList = userData.GetSeasonData() [userData.GetRecentSeasonNum ()].stageList;
		SeasonStatic seasonData = SeasonStatic.GetSeasonStatic (userData.recentGameMode, userData.GetRecentSeasonNum ());

		// Stage Num
		int recentStageNum = userData.GetRecentStageNum () % DCConst.matchSize + 1;
		if (recentStageNum > 3) {
			recentStageNum -= 1;
		}
		stageNumText.text = recentStageNum.ToString ();

		// Score
		float lastScore = data.GetTotalScore ();
		if (lastScore >= seasonData.GetTargetScore (userData.GetRecentStageNum ())) {
			DCUtility.SoundPopAtOrigin("win2");
			ptcFireWork.SetActive (true);
			rewardText.text = seasonData.clearReward.amount.ToString ();
			resultText.text = Localization.Get ("qualifyClear");
		} else {
			DCUtility.SoundPopAtOrigin("failed");
			ptcFireWork.SetActive (false);
			rewardText.text = "0";
			resultText.text = Localization.Get ("qualifyFailed");
		}
		scoreResultText.text = string.Format ("{0}<size=72><color=yellow>/{1}</color></size>", lastScore, seasonData.GetTargetScore (userData.GetRecentStageNum ()));

		// NewMark
		newRecordMarkObj.SetActive (data.lastGameBreakRecord);

		if (recentStageDataList.Count > userData.GetRecentStageNum () + 1 && recentStageDataList [userData.GetRecentStageNum () + 1].isPlayable)
			nextBtnObj.SetActive (true);
		else
			nextBtnObj.SetActive (false);

		List<SeasonData> seasonDataList = DataClass.Instance.userData.GetSeasonData (data.selectedGameMode);
		totalScoreText.text = SeasonData.GetTotalScore (seasonDataList).ToString ();
	}

	#region Button Act

	public void ButtonAct_leaderboard()
	{
		switch(DataClass.Instance.gameData.selectedGameMode)
		{
		case DCGameMode.AirGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID_AIRGUN_SEASON");
			break;
		case DCGameMode.ShotGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID_SHOTGUN_SEASON");
			break;
		case DCGameMode.AirPistol:
			GameServiceManager.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID_AIR_PISTOL_SEASON");
			break;
		}
	}

	#endregion
	/* ##################################################
       ETC
       ################################################## */
	public void BackEvent()
	{
		GameControl.Instance.fsm.SendEvent("EXIT_GAME");
	}
}
