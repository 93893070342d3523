// "Not enough currency" dialog; yes opens the credit shop on the tab of that currency.
public static class NotEnoughCredit
{
    public static void PopNotEnoughDlg(DCCost cost)
    {
        // The cost type's enum name is used twice: as the sprite key for the dialog icon and as
        // the tab argument passed to the credit shop.
        string typeName = cost.type.ToString();
        Dialogue dlg = PrefabProvider.Instance.InstancePrefab("dlg", null, "UIAnchorOver").GetComponent<Dialogue>();
        // Any cost type other than coin gets the bucks message.
        dlg.Init(string.Empty, SpriteProvider.Instance.GetSprite(typeName),
            Localization.Get(cost.type == DCCostType.coin ? "notEnoughCoin" : "notEnoughBucks") + "\n" + Localization.Get("goCreditShop"),
            Localization.Get("yes"), Localization.Get("no"), (selectNum) =>
            {
                if (selectNum == (int)DialogueResult.Yes)
                {
                    GameObjectProvider.Instance.StartupObject("creditShop", typeName);
                }
            });
    }
}
