using UnityEngine;
using UnityEngine.UI;

public class PercentText : MonoBehaviour
{
    public Text percentText;
    public int lowTextSize;
    public string prefix;
    private float val;
    public float Val
    {
        get { return val; }
        set
        {
            val = value;
            UpdateUI(val);
        }
    }

    void UpdateUI(float val)
    {
        // With lowTextSize 0 the plain "p1" format is used, e.g. 0.1234 gives about 12.3 %.
        if(lowTextSize == 0)
        {
            percentText.text = ( !string.IsNullOrEmpty(prefix) ? prefix : string.Empty )  + val.ToString("p1");
        }
        else
        {
            // Rounded to one decimal first, so 12.99 gives 13; the whole part truncates toward zero,
            // so -12.34 gives -12 rather than -13.
            float fv = Mathf.Round(val * 1000) / 10;
            int fv2 = 0;
            if (val >= 0)
            {
                fv2 = Mathf.FloorToInt(fv);
            }
            else if(Mathf.FloorToInt(fv) < fv)
            {
                fv2 = Mathf.FloorToInt(fv) + 1;
            }
            else
            {
                fv2 = Mathf.FloorToInt(fv);
            }

            // One decimal digit from the remainder: 0.1234 shows 12 and a small ".3%".
            int lowNum = Mathf.RoundToInt(Mathf.Abs(fv - fv2) * 10);
            // A whole part of 0 keeps the minus sign of a value between 0 and -1 percent.
            string whole = (fv < 0 && fv2 == 0 ? "-" : string.Empty) + fv2;
            if (lowNum > 0)
                percentText.text = (!string.IsNullOrEmpty(prefix) ? prefix : string.Empty) + string.Format("{0}.<size={1}>{2}%</size>", whole, lowTextSize, lowNum);
            else
                percentText.text = (!string.IsNullOrEmpty(prefix) ? prefix : string.Empty) + string.Format("{0}<size={1}>%</size>", whole, lowTextSize);
        }
    }
}
