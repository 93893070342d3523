using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ResultFinalUI : MonoBehaviour
{	
	public Text[]rankText;
	public DCCostControl rewardCost;
	public Text medalScoreText;
	public Text titleText;
	public Text totalMedalScoreText;
	public GameObject nextBtn;
	[Header("Etc"), Space(5)]
	public DCTab medalTeb;
	public DCTab focusTab;
	public Button freeAdBtn;
	[Header("External data")]
	List<RankRecord>rankRecord;
	int playerRank;

	class RankRecord
	{
		public int index;
		public float score;
		public float shotTime;
		public RankRecord(int _index, float _score, float _shotTime)
		{
			index = _index;
			score = _score;
			shotTime = _shotTime;
		}
	}
	void OnEnable()
	{
		GameData data = DataClass.Instance.gameData;

		// Rank 계산
		rankRecord = new List<RankRecord>();

		for(int i = 0; i < data.scoreboardList.Count; i++)
		{
			rankRecord.Add(new RankRecord(i, data.scoreboardList[i].GetTotalScore(), data.scoreboardList[i].shotCount));
		}

		rankRecord = rankRecord.OrderByDescending(kp => kp.score).ThenBy(kp => kp.shotTime).Select(kp => kp).ToList();

		for(int i = 0; i < rankRecord.Count; i++)
		{
			if(rankRecord[i].index == 0)
			{
				playerRank = i;
				break;
			}
		}

		UpdateUI();
	}

	void UpdateUI()
	{
		UserData userData = DataClass.Instance.userData;
		SeasonStatic statData = DataClass.Instance.gameData.currentSeasonStatic;

		// 만약 목표 이하의 성적일 경우 다음으로 진행하지 않는다.
		if(playerRank > 2)
			return;
		
		for(int i = 0; i < rankText.Length; i++)
		{
			rankText[i].color = i == playerRank ? Color.black : Color.white;
			rankText[i].text = rankRecord[i].score.ToString("0.0");
		}

		// 보상
		if(DataClass.Instance.gameData.newGoldAcquire)
		{
			rewardCost.Cost = statData.firstGoldReward;
			freeAdBtn.gameObject.SetActive(true);
			freeAdBtn.interactable = ADSController.IsVideoReady();
		} else
		{
			rewardCost.Cost = statData.finalRankReward[2 - playerRank];
			freeAdBtn.gameObject.SetActive(false);
		}

		// 메달 점수
		medalScoreText.text = string.Format("+{0}", AppData.Instance.medalScore[2 - playerRank]);
		medalTeb.TabSelect(playerRank);
		focusTab.TabSelect(playerRank);
		nextBtn.SetActive(userData.GetRecentStageNum() < 99 ? true : false);
		titleText.text = string.Format("{0}", userData.GetRecentStageNum() / DCConst.matchSize + 1);

		switch(DataClass.Instance.gameData.selectedGameMode)
		{
			case DCGameMode.AirGun:
			totalMedalScoreText.text = DataClass.Instance.userData.MedalScoreAirGun.ToString();
			break;
			case DCGameMode.ShotGun:
			totalMedalScoreText.text = DataClass.Instance.userData.MedalScoreShotgun.ToString();
			break;
			case DCGameMode.AirPistol:
			totalMedalScoreText.text = DataClass.Instance.userData.MedalScoreAirPistol.ToString();
			break;
		}
	}
	#region Button Act
	/* ##################################################
		Button Event
		################################################## */
	public void ButtonAct_leaderboard()
	{
		switch(DataClass.Instance.gameData.selectedGameMode)
		{
		case DCGameMode.AirGun:
			GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_AIRGUN_SEASON_FINAL");
			break;
		case DCGameMode.ShotGun:
			GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_SHOTGUN_SEASON_FINAL");
			break;
		case DCGameMode.AirPistol:
			GameServiceManager.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_AIR_PISTOL_SEASON_FINAL");
			break;
		}
	}

	public void ButtonAct_AdRward()
	{
		
		if(ADSController.IsVideoReady())
		{
			GameObjectProvider.Instance.StartupObject("loading");
			ADSController.ShowVideo(delegate (bool success)
			{
				GameObjectProvider.Instance.QuitObject("loading");

				if(success)
				{
					SeasonStatic statData = DataClass.Instance.gameData.currentSeasonStatic;

					DataClass.Instance.userData.AddCost(statData.firstGoldReward);
					DataClass.Instance.SaveUserData();
					freeAdBtn.gameObject.SetActive(false);
					rewardCost.amountText.text = statData.firstGoldReward.amount + " x 2";
				}
				else
				{
					ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);						
				}
			});
		} else
		{	
			ToasterMessage.Instance.SetSimpleMessage("Not yet video.", string.Empty);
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
