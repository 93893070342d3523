/*
 * Pause panel for versus matches. It shows the current match reward with a bucks or coin icon, the
 * scoreboard totals, and each side's name, profile icon and flag. Index 0 is the player and index
 * 1 the opponent.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSPauseInfoUI : MonoBehaviour
{
    public Image[] rewardImage;
    public Sprite bucksSprite;
    public Sprite coinSprite;
    public Text rewardText;
    public Text[] nameText;
    public Text[] scoreText;
    public Image[] iconImage;
    public Image[] flagImage;

    void OnEnable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }

        UpdateUI();
    }

    private void UpdateUI()
    {
        DCCost curCost = DataClass.Instance.GetCurrentMatchReward();
        // Any reward type other than bucks shows the coin sprite.
        Sprite curSprite = (curCost.type == DCCostType.bucks) ? bucksSprite : coinSprite;
        for (int i = 0; i < rewardImage.Length; i++)
        {
            rewardImage[i].sprite = curSprite;
        }
        rewardText.text = curCost.amount.ToString();


        GameData gameData = DataClass.Instance.gameData;
        // The loop is bounded by nameText.Length, so scoreText and gameData.scoreboardList need at
        // least as many entries.
        for (int i = 0; i < nameText.Length; i++)
        {
            
            scoreText[i].text = gameData.scoreboardList[i].GetTotalScore().ToString();
        }

        nameText[0].text = DataClass.Instance.gameData.playerData.name;
        iconImage[0].sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.playerData.avatarURL, "sample-icon1");
        // The player's flag comes from local settings, while the opponent's comes from
        // vsPlayerData.flagCode.
        flagImage[0].sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", SettingData.Instance.nationFlagCode));

        nameText[1].text = DataClass.Instance.gameData.vsPlayerData.name;
        iconImage[1].sprite = GameServiceManager.Instance.GetProfileIcon(DataClass.Instance.gameData.vsPlayerData.avatarURL, "sample-icon1");
        flagImage[1].sprite = Resources.Load<Sprite>(string.Format("flag/tex-flag-{0}", DataClass.Instance.gameData.vsPlayerData.flagCode));

    }
}
