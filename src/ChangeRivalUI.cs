/*
 * Sets the match reward tier to the chosen index if it is unlocked, then closes this panel; locked
 * tiers are ignored.
 */
using UnityEngine;

public class ChangeRivalUI : MonoBehaviour
{

    public void ButtonAct_Select(int rewardIndex)
    {
        int maxVsReward = DataClass.Instance.userData.MaxVsReward;

        if (rewardIndex > maxVsReward)
        {
            return;
        }

        DataClass.Instance.gameData.MatchRewardIndex = rewardIndex;

        GameObjectProvider.Instance.QuitObject(gameObject);
    }


}
