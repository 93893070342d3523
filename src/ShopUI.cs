using UnityEngine;

// Item shop (object "shop"): one tab per DCItemType in enum order; it opens on currentItemType.
public class ShopUI : MonoBehaviour
{
    public DCTab itemTab;
    public DCItemType currentItemType;

    void OnEnable()
    {
        itemTab.TabSelect((int)currentItemType);
    }

    public void TabSelect_License()
    {
        currentItemType = DCItemType.License;
        itemTab.TabSelect((int)currentItemType);
    }
}
