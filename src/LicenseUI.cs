/*
 * Shows the player's license as a sprite and a number, refreshing on every license change while
 * enabled after startup. It also opens the shop on the license items.
 */
using UnityEngine;
using UnityEngine.UI;

public class LicenseUI : MonoBehaviour
{
    public Image licenseImage;
    public Text licenseText;

    // Use this for initialization
    void OnEnable()
    {
        if (!StartFlag.isStart) return;
        DataClass.Instance.userData.OnLicenseChange.OnAction += UpdateLicense;
        UpdateLicense(DataClass.Instance.userData.License);
    }

    void OnDisable()
    {
        if (!StartFlag.isStart) return;
        DataClass.Instance.userData.OnLicenseChange.OnAction -= UpdateLicense;
    }

    void UpdateLicense(int num)
    {
        if (licenseImage != null)
        {
            // The sprite name pads the number to two digits, so license 3 loads "license-03". The
            // label shows one more than the number, so license 0 reads 1.
            licenseImage.sprite = SpriteProvider.Instance.GetSprite("license-"+num.ToString("00"));
            licenseImage.SetNativeSize();
        }
        if (licenseText != null)
        {
            licenseText.text = (num+1).ToString();
        }
    }

    public void ButtonAct_GetLicense()
    {
        // Returns without effect if GameObjectProvider has no "shop" object.
        GameObject shopObject = GameObjectProvider.Instance.GetObject("shop");
        if (shopObject == null)
        {
            return;
        }
        ShopUI shop = shopObject.GetComponent<ShopUI>();
        if (GameControl.Instance.fsm.ActiveStateName != "shop")
        { // if no shop open
            shop.currentItemType = DCItemType.License;
            GameControl.Instance.fsm.SendEvent("SHOP");
        }
        else
        { //if shop open -> select license tab
            shop.TabSelect_License();
        }
    }

}
