/*
 * Shows a fraction as a percentage in a UI Text, redrawn whenever Val is assigned. With
 * lowTextSize 0 it uses the culture's p1 format. Otherwise the decimal digit and percent sign go
 * inside a rich-text size tag, so the Text needs rich text turned on.
 */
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

    /// <summary>
    /// Example with lowTextSize 20: 0.1234 rounds to 12.3, whole 12 and lowNum 3, giving
    /// 12.&lt;size=20&gt;3%&lt;/size&gt;; 0.5 gives 50 with lowNum 0, so
    /// 50&lt;size=20&gt;%&lt;/size&gt;.
    /// </summary>
    void UpdateUI(float val)
    {
        if(lowTextSize == 0)
        {
            percentText.text = ( !string.IsNullOrEmpty(prefix) ? prefix : string.Empty )  + val.ToString("p1");
        }
        else
        {
            // Rounded to one decimal first, so 12.99 gives 13; the whole part truncates toward zero,
            // so -12.34 gives -12 rather than -13.
            float percent = Mathf.Round(val * 1000) / 10;
            int wholeNum = 0;
            if (val >= 0)
            {
                wholeNum = Mathf.FloorToInt(percent);
            }
            else if(Mathf.FloorToInt(percent) < percent)
            {
                wholeNum = Mathf.FloorToInt(percent) + 1;
            }
            else
            {
                wholeNum = Mathf.FloorToInt(percent);
            }

            // Rounding absorbs float error, such as 12.3 minus 12 coming out slightly off 0.3.
            int lowNum = Mathf.RoundToInt(Mathf.Abs(percent - wholeNum) * 10);
            // A whole part of 0 keeps the minus sign of a value between 0 and -1 percent.
            string whole = (percent < 0 && wholeNum == 0 ? "-" : string.Empty) + wholeNum;
            if (lowNum > 0)
                percentText.text = (!string.IsNullOrEmpty(prefix) ? prefix : string.Empty) + string.Format("{0}.<size={1}>{2}%</size>", whole, lowTextSize, lowNum);
            else
                percentText.text = (!string.IsNullOrEmpty(prefix) ? prefix : string.Empty) + string.Format("{0}<size={1}>%</size>", whole, lowTextSize);
        }
    }
}
