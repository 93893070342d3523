using UnityEngine;

/// <summary>
/// Sets the match reward tier and closes the panel; locked tiers are ignored.
/// </summary>
public class ChangeRivalUI : MonoBehaviour
{

    public void ButtonAct_Select(int num)
    {
        int maxVsReward = DataClass.Instance.userData.MaxVsReward;

        if (num > maxVsReward)
        {
            return;
        }

        DataClass.Instance.gameData.MatchRewardIndex = num;

        GameObjectProvider.Instance.QuitObject(gameObject);
    }


}
