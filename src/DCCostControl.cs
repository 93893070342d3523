/*
 * Shows a cost on a UI Text plus an optional type icon, redrawing as soon as Cost or CostDouble is
 * assigned. A notAvailable cost shows a dash, and a free one hides the icon. Any other type writes
 * the amount, shortened through DCUtility.intToSimple once it exceeds shortingLimit, and shows the
 * icon sprite named after the cost type. amountText must be set, while costType may be left empty.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class DCCostControl : MonoBehaviour
{
    public Image costType;
    public Text amountText;
    /// <summary>
    /// Zero or less turns shortening off; with 9999, an amount of 12000 is shortened and 9999 is
    /// written in full.
    /// </summary>
    public int shortingLimit;
    public string prefixString;
    private DCCost cost;
    private DCDoubleCost costDouble;
    public DCCost Cost
    {
        get { return cost; }
        set                
        {
            cost = value;
            // Reading type here means assigning a null cost throws before anything is drawn.
            if (cost.type == DCCostType.notAvailable)
            {
                amountText.text = "-";
                if (costType != null)
                    costType.gameObject.SetActive(false);
            }
            else if (cost.type == DCCostType.free)
            {
                // A free cost shows FREE only when it carries a positive amount; with amount 0 the
                // text is blanked.
                if (cost.amount > 0)
                    amountText.text = "FREE";
                else
                    amountText.text = string.Empty;

                if (costType != null)
                    costType.gameObject.SetActive(false);
            }
            else
            {
				if (shortingLimit > 0 && cost.amount > shortingLimit)
                {
                    amountText.text = DCUtility.intToSimple(cost.amount, true);
                }
                else
                {
                    if (string.IsNullOrEmpty(prefixString))
                        amountText.text = cost.amount.ToString();
                    else
                        amountText.text = prefixString + cost.amount.ToString();
                }

                if(costType != null)
                {
                    costType.gameObject.SetActive(true);
                    // The lookup key is the enum member's name, so SpriteProvider needs a sprite
                    // named exactly like each cost type, such as bucks.
                    costType.sprite = SpriteProvider.Instance.GetSprite(cost.type.ToString());
                    if(!costType.preserveAspect)
                        costType.SetNativeSize();
                }
            }
        }
    }

    public DCDoubleCost CostDouble
    {
        get { return costDouble; }
        set
        {
            costDouble = value;
            if (costDouble.type == DCCostType.notAvailable)
            {
                amountText.text = "-";
                if (costType != null)
                    costType.gameObject.SetActive(false);
            }
            else if (costDouble.type == DCCostType.free)
            {
                // Unlike Cost, a free CostDouble always leaves the text empty.
                amountText.text = string.Empty;

                if (costType != null)
                    costType.gameObject.SetActive(false);
            }
            else
            {
                if (shortingLimit > 0 && costDouble.Amount > shortingLimit)
                {
					amountText.text = DCUtility.intToSimple(costDouble.Amount, true);
                }
                else
                {
                    amountText.text = prefixString + costDouble.Amount.SizedString(3);
                }

                if (costType != null)
                {
                    costType.gameObject.SetActive(true);
                    costType.sprite = SpriteProvider.Instance.GetSprite(costDouble.type.ToString());
                    if (!costType.preserveAspect)
                        costType.SetNativeSize();
                }
            }
        }
    }
}
