using UnityEngine;
using UnityEngine.UI;

// Radial gauge: fillAmt is the Image's fillAmount, colorAmt blends its color from fullColor (0) to emptyColor (1).
public class CircleGauge : MonoBehaviour
{
    public Image gaugeImage;
    public Color fullColor = Color.green;
    public Color emptyColor = Color.red;

    float mFill;
    float mColor;

    public float fillAmt
    {
        get { return mFill; }
        set
        {
            mFill = value;
            gaugeImage.fillAmount = value;
        }
    }

    public float colorAmt
    {
        get { return mColor; }
        set
        {
            mColor = value;
            gaugeImage.color = Color.Lerp(fullColor, emptyColor, value);
        }
    }
}
