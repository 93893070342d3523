using UnityEngine;
using UnityEngine.UI;

public class ResultVSUI : MonoBehaviour
{
	public Text resultText;
	public Image resultBgImage;
	public Text[] scoreText;
	public Text[] nameText;
	public Text playerNameText;
	public Image playerIconImage;
	public Image playerFlagImage;
	public Text vsNameText;
	public Image vsIconImage;
	public Image vsFlagImage;
	public DCSelect winnerSelect;
	public GameObject rewardAnchor;
	public DCCostControl matchRewardCost;
    public GameObject totalMatchRewardAnchor;
    public Text totalMatchReward;
	public Button freeAdBtn;
	public GameObject ptcFirework;

	void OnEnable ()
	{
        if (DataClass.Instance == null || !StartFlag.isStart)
            return;

		UpdateUI ();

	}

	void UpdateUI ()
	{
		
		GameData data = DataClass.Instance.gameData;



		if (data.scoreboardList [0].GetTotalScore () > data.scoreboardList [1].GetTotalScore ()) {
			DCUtility.soundPopAtOrigin("win2");

			ptcFirework.SetActive (true);
			rewardAnchor.SetActive (true);
			resultText.text = Localization.Get ("youWin");
			winnerSelect.Select (0, false);
			resultBgImage.color = Color.white;
			resultText.color = Color.black;
			freeAdBtn.gameObject.SetActive (data.isRandomBattleMode);
		} else {
			DCUtility.soundPopAtOrigin("failed");
			ptcFirework.SetActive (false);
			rewardAnchor.SetActive (false);
			resultText.text = Localization.Get ("youLose");
			winnerSelect.Select (1, false);
			resultBgImage.color = Color.red;
			resultText.color = Color.white;
			freeAdBtn.gameObject.SetActive (false);
		}

		// Score
		for (int i = 0; i < scoreText.Length; i++) {
			scoreText [i].text = data.scoreboardList [i].GetTotalScore ().ToString ("0.0");
		}

		playerNameText.text = DataClass.Instance.gameData.playerData.name;
		playerIconImage.sprite = GameServiceManager.Instance.GetProfileIcon (DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");
		playerFlagImage.sprite = Resources.Load<Sprite> (string.Format ("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));

		vsNameText.text = DataClass.Instance.gameData.vsPlayerData.name;
		vsIconImage.sprite = GameServiceManager.Instance.GetProfileIcon (DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
		vsFlagImage.sprite = Resources.Load<Sprite> (string.Format ("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode));

		matchRewardCost.Cost = DataClass.Instance.GetCurrentMatchReward ();
        if (data.isRandomBattleMode)
        {
            totalMatchRewardAnchor.SetActive(false);
            freeAdBtn.interactable = ADSController.IsVideoReady();
        }
        else
        {
            totalMatchRewardAnchor.SetActive(true);
            switch (data.selectedGameMode)
            {
                case DCGameMode.AirGun:
                    totalMatchReward.text = DataClass.Instance.userData.airgunVSTotalReward.ToString();
                   break;
                case DCGameMode.ShotGun:
                    totalMatchReward.text = DataClass.Instance.userData.shotgunVSTotalReward.ToString();
                    break;
                case DCGameMode.AirPistol:
                    totalMatchReward.text = DataClass.Instance.userData.airpistolVSTotalReward.ToString();
                    break;
            }
        }
    }
	#region Button Act
    
	public void ButtonAct_leaderboard()
	{
		switch(DataClass.Instance.gameData.selectedGameMode)
		{
		case DCGameMode.AirGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID_AIRGUN_BATTLE");
			break;
		case DCGameMode.ShotGun:
			GameServiceManager.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID_SHOTGUN_BATTLE");
			break;
		case DCGameMode.AirPistol:
			GameServiceManager.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID_AIR_PISTOL_BATTLE");
			break;
		}
	}

	public void ButtonAct_AdRward()
	{
		if (ADSController.IsVideoReady()) {
			GameObjectProvider.Instance.StartupObject("loading");
			ADSController.ShowVideo (delegate(bool success) {
				GameObjectProvider.Instance.QuitObject("loading");

				if(success)
				{
					DCCost rewardCost = DataClass.Instance.GetCurrentMatchReward();
                    Debug.Log("reward : " + rewardCost.amount);
					DataClass.Instance.userData.AddCost (rewardCost);
					DataClass.Instance.SaveUserData ();
					freeAdBtn.gameObject.SetActive(false);
					matchRewardCost.amountText.text = rewardCost.amount + " x 2";
				}
				else
				{
					ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);						
				}
			});
		} else {	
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
