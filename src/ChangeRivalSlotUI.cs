/*
 * One tier slot in the match reward list. It shows double the tier's match reward amount and sets
 * its tab to Select for unlocked tiers, Unlock for the next tier and Lock beyond that. Select
 * passes the choice to ChangeRivalUI. Unlock opens a cost dialog, and its callback pays and raises
 * MaxVsReward to this tier. OnMaxVsReward events redraw the slot while it is enabled.
 */
using UnityEngine;

public class ChangeRivalSlotUI : MonoBehaviour
{

    public ChangeRivalUI activator;

    public int vsRewardIndex;
    public UnityEngine.UI.Text rewardText;

    public DCTab rewardTab;

    void OnEnable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }

        UpdateUI();

        DataClass.Instance.userData.OnMaxVsReward.OnAction += OnMaxVsReward;

    }

    void OnDisable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }

        DataClass.Instance.userData.OnMaxVsReward.OnAction -= OnMaxVsReward;

    }

    void OnMaxVsReward(int num)
    {

        UpdateUI();

    }

    void UpdateUI()
    {

        int maxVsReward = DataClass.Instance.userData.MaxVsReward;
        // The amount is doubled and formatted with group separators. For example, 1500 becomes
        // "3,000", depending on culture.
        rewardText.text = (AppData.Instance.matchRewardCost[vsRewardIndex].amount * 2).ToString("N0");

        // For example, with MaxVsReward 1, tiers 0 and 1 are selectable, tier 2 can be unlocked,
        // and tiers 3 and up are locked.
        if (vsRewardIndex <= maxVsReward)
        {
           rewardTab.TabSelect((int)TabSelect.Select);
        } else if (vsRewardIndex == maxVsReward + 1)
        {
           rewardTab.TabSelect((int)TabSelect.Unlock);
        } else
        {
            rewardTab.TabSelect((int)TabSelect.Lock);
        }

    }

    public void ButtonAct_Select()
    {
        activator.ButtonAct_Select(vsRewardIndex);
    }

    public void ButtonAct_Unlock()
    {

        UserData userData = DataClass.Instance.userData;
        int maxReward = userData.MaxVsReward;

        // Tiers can only be unlocked in order, one past the current maximum.
        if (vsRewardIndex != maxReward + 1)
        {
            return;
        }

        DialogueCost dialogueBoxCost = PrefabProvider.Instance.InstancePrefab("dlgCost", null, "UIAnchorOver")
            .GetComponent<DialogueCost>();

        dialogueBoxCost.Init(string.Empty, SpriteProvider.Instance.GetSprite("icon-unlock"), Localization.Get("unlockDlg"),
                        "yes", "no", AppData.Instance.vsRewardUnlockCost[vsRewardIndex], ActionUnlock, false);
    }

    void ActionUnlock(int selectNum)
    {

        if (selectNum != (int)DialogueResult.Yes)
        {
            return;
        }

        UserData userData = DataClass.Instance.userData;
        int maxReward = userData.MaxVsReward;

        // The check is repeated because the maximum may change while the dialog is open.
        if (vsRewardIndex != maxReward + 1)
        {
            return;
        }

        if (userData.ConsumeCost(AppData.Instance.vsRewardUnlockCost[vsRewardIndex]))
        {
            // The tier is stored only after its cost was consumed, then saved.
            userData.MaxVsReward = vsRewardIndex;
            DataClass.Instance.SaveUserData();
               

        } else
        {
            NotEnoughCredit.PopNotEnoughDlg(AppData.Instance.vsRewardUnlockCost[vsRewardIndex]);
           
        }
    }


}
