using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one item option: hides the whole anchor when there is no option, otherwise fills its
/// sprite, percent value and localized description.
/// </summary>
public class ItemOptionUI : MonoBehaviour {
    public GameObject optionAnchor;

    public Image optionImage;

    public Text optionValueText;

    public Text optionDescText;

    ItemOption itemOption;

    public void Init(ItemOption itemOption) {
        this.itemOption = itemOption;

        UpdateUI();
    }

    void UpdateUI() {
        // if option null or option type none => deactivate
        if (itemOption == null || itemOption.optionType == ItemOption.OptionType.None) {
            optionAnchor.SetActive(false);
        }
        else {
            optionAnchor.SetActive(true);
            optionImage.sprite = ItemOptionStatic.dict[itemOption.optionType].showcaseSprite; // set showcase sprite
            if (!optionImage.preserveAspect) {
                optionImage.SetNativeSize();
            }
            // percent text
            // display sign if value greater than 0f or blank
            string sign = itemOption.optionValue > 0f ? "+" : string.Empty;
            // P0 shows the value as a whole percent, so 0.15 shows "+15%". Negative values carry
            // their own minus sign, and zero shows as "0%" with no sign.
            optionValueText.text = string.Format("{0}{1:P0}", sign, itemOption.optionValue);

            // option description
            optionDescText.text = Localization.Get(ItemOptionStatic.dict[itemOption.optionType].descString);
        }
    }
}
