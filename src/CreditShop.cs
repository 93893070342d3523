/*
 * Shop panel that sells bucks packs through in-app purchases, trades bucks for coins and grants
 * free bucks after a rewarded video once the FreeAdBucksTimerUI cooldown has run out. Each
 * successful grant adds to userData, shows a toast and saves user data. Purchases and videos show
 * a loading object, and the callback removes it whether or not the attempt succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CreditShop : MonoBehaviour
{


    public Text freeAdBucksRewardText;
    /// <summary>
    /// Overwritten with the pack amount in each successful purchase callback before it is credited.
    /// </summary>
    int addNum = 100;

    void OnEnable()
    {
        if (freeAdBucksRewardText != null)
        {
            freeAdBucksRewardText.text = string.Format("+{0}", DCConst.freeAdBucksReward);
        }
    }

    public void ButtonAct_GetBucks(int num)
    {
        // The loading object is shown before the purchase request and removed first thing in the
        // callback, on both success and failure.
        GameObjectProvider.Instance.StartupObject("loading");
        PurchaseHandler.Instance.BuyItem(num, (string id, bool success) => {
            GameObjectProvider.Instance.QuitObject("loading");
            if (success)
            {
                // Reset to 0 so an index outside 0–5 credits no bucks; for example, index 3
                // credits 2500.
                addNum = 0;
                switch (num)
                {
                    case 0:
                        addNum = 200;
                        break;
                    case 1:
                        addNum = 600;
                        break;
                    case 2:
                        addNum = 1200;
                        break;
                    case 3:
                        addNum = 2500;
                        break;
                    case 4:
                        addNum = 5500;
                        break;
                    case 5:
                        addNum = 13000;
                        break;
                }

                DataClass.Instance.userData.AddCost(DCCostType.bucks,addNum);
                ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("bucks"), addNum), string.Empty);
                DataClass.Instance.SaveUserData();
            }
        });
    }

    public void ButtonAct_GetCoins(int num)
    {
        int addC = 100; int cost = 10;
        switch (num)
        {
            case 0:
                cost = 10; addC = 1000; break;
            case 1:
                cost = 50; addC = 5000; break;
            case 2:
                cost = 100; addC = 10000; break;
        }

        // ConsumeCost reports whether the bucks could be spent, so coins are added only after
        // payment. Index 1 trades 50 bucks for 5000 coins, and an unknown index falls back to 10
        // bucks for 100 coins.
        if (DataClass.Instance.userData.ConsumeCost(new DCCost(DCCostType.bucks, cost)))
        {
            DataClass.Instance.userData.AddCost(DCCostType.coin, addC);
            ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("coin"), addC), string.Empty);
            DataClass.Instance.SaveUserData();
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("notEnoughBucks"), string.Empty);
        }

    }

    /// <summary>
    /// 강제 무료 버튼
    /// </summary>
    public void ButtonAct_GetFreeAdBucks()
    {
        // The free grant needs a FreeAdBucksTimerUI in the scene and does nothing while that
        // timer's remaining time is above zero.
        var timer = FindObjectOfType<FreeAdBucksTimerUI>();
        if (timer == null)
        {
            return;
        }
        if (timer.GetRemainTime() > 0f)
        {
            return;
        }
        if (ADSController.IsVideoReady())
        {
            GameObjectProvider.Instance.StartupObject("loading");
            ADSController.ShowVideo((bool success) => {
                GameObjectProvider.Instance.QuitObject("loading");
                if (success)
                {
                    int reward = DCConst.freeAdBucksReward;
                    DataClass.Instance.userData.AddCost(DCCostType.bucks, reward);
                    ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("bucks"), reward), string.Empty);
                    // Storing the current time as an OLE Automation date restarts the cooldown
                    // that FreeAdBucksTimerUI computes from LastFreeBucksTime.
                    DataClass.Instance.userData.LastFreeBucksTime = DateTime.Now.ToOADate();
                    DataClass.Instance.SaveUserData();
                }
                else
                {
                    ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);
                }
            });
        }else{
            ToasterMessage.Instance.SetSimpleMessage("Not yet video.", string.Empty);
        }
    }
}
