/*
 * Tabbed credit shop window that opens on the bucks or coin tab, shows store prices, sells bucks
 * packs through in-app purchases, trades bucks for coins and grants free bucks after a rewarded
 * video. The chosen tab index persists in currentTab: Startup can set it, and each OnEnable
 * applies it to both the button tabs and the content tabs. Every successful grant updates
 * userData, saves it and then shows a toast.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CreditShopUI : DCAnimateClose
{
    public DCTab btnTab;
    public DCTab creditTab;

    int currentTab=0;

    public Text freeAdBucksRewardText;
    int addNum = 100;

    public Text[] InappCost;

    public override void Startup(object arg)
    {
        if (arg != null)
        {
            // Only "bucks" (tab 0) and "coin" (tab 1) change the tab. Any other string, or a
            // non-string argument, keeps the previous tab, and a null argument skips tab selection
            // entirely.
            string typeName = arg as string;
            if (typeName == "bucks")
            {
                currentTab = 0;
            }
            else if (typeName == "coin")
            {
                currentTab = 1;
            }
            ButtonAct_Tab(currentTab);
        }
        base.Startup(arg);
    }

	void OnEnable()
	{
        if (freeAdBucksRewardText != null)
        {
            freeAdBucksRewardText.text = string.Format("+{0}", DCConst.freeAdBucksReward);
        }
        ButtonAct_Tab(currentTab);

        // Fills exactly six price labels from PurchaseHandler.price, so both InappCost and that
        // array need at least six entries.
        for(int i=0; i<6; i++){
            InappCost[i].text=PurchaseHandler.Instance.price[i];
        }
	}

    public void ButtonAct_Tab(int tabNum)
    {
        // Both tab groups get the same index, which keeps the buttons and the pages in step.
        currentTab = tabNum;
        btnTab.TabSelect(tabNum);
        creditTab.TabSelect(tabNum);
    }

    public void ButtonAct_GetBucks(int num)
    {
        GameObjectProvider.Instance.StartupObject("loading");
        PurchaseHandler.Instance.BuyItem(num, (string id, bool success) => {
            GameObjectProvider.Instance.QuitObject("loading");
            if (success)
            {
                // Reset to 0 so an index outside 0–5 credits nothing; in this window, index 2
                // credits 1000 bucks.
                addNum = 0;
                switch (num)
                {
                    case 0:
                        addNum = 200;
                        break;
                    case 1:
                        addNum = 500;
                        break;
                    case 2:
                        addNum = 1000;
                        break;
                    case 3:
                        addNum = 2000;
                        break;
                    case 4:
                        addNum = 5000;
                        break;
                    case 5:
                        addNum = 10000;
                        break;
                }

                DataClass.Instance.userData.AddCost(DCCostType.bucks, addNum);
                DataClass.Instance.SaveUserData();
                ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("bucks"), addNum), string.Empty);
            }
        });
    }

    public void ButtonAct_GetCoins(int num)
    {
        int addC = 100; int cost = 10;
        switch (num)
        {
            case 0:
                cost = 1; addC = 100; break;
            case 1:
                cost = 10; addC = 1000; break;
            case 2:
                cost = 100; addC = 20000; break;
            case 3:
                cost = 1000; addC = 100000; break;
        }

        // Coins are added only if ConsumeCost managed to spend the bucks. Index 2 spends 100 bucks
        // for 20000 coins, and an unknown index uses the defaults of 10 bucks for 100 coins.
        if (DataClass.Instance.userData.ConsumeCost(new DCCost(DCCostType.bucks, cost)))
        {
            DataClass.Instance.userData.AddCost(DCCostType.coin, addC);
            DataClass.Instance.SaveUserData();
            ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("coin"), addC), string.Empty);
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("notEnoughBucks"), string.Empty);
        }

    }

    public void ButtonAct_GetFreeAdBucks()
    {
        // This uses the same gate as CreditShop: a FreeAdBucksTimerUI must exist and report no
        // remaining time. Here, however, no loading object is shown around the video.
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
            ADSController.ShowVideo((bool success) => {
                if (success)
                {
                    int reward = DCConst.freeAdBucksReward;
                    DataClass.Instance.userData.AddCost(DCCostType.bucks, reward);
                    ToasterMessage.Instance.SetSimpleMessage(string.Format("{0} + {1}", Localization.Get("bucks"), reward), string.Empty);
                    DataClass.Instance.userData.LastFreeBucksTime = DateTime.Now.ToOADate();
                    DataClass.Instance.SaveUserData();
                }
                else{
                    ToasterMessage.Instance.SetSimpleMessage("Failed to video.", string.Empty);
                }
            });
        }else{
            ToasterMessage.Instance.SetSimpleMessage("Not yet video.", string.Empty);
        }
    }

    public void ButtonAct_GotoTapjoy()
    {
        TapjoyHandler.Instance.GotoTapjoy();
    }
}
