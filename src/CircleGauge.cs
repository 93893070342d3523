using UnityEngine;
using UnityEngine.UI;

// Radial gauge: fillAmt is the Image's fillAmount, colorAmt blends its color from fullColor (0) to emptyColor (1).
public class CircleGauge : MonoBehaviour
{
    public Image gaugeImage;
    public Color fullColor = Color.green;
    public Color emptyColor = Color.red;

    public float fillAmt
    {
        get { return gaugeImage.fillAmount; }
        set { gaugeImage.fillAmount = value; }
    }

    public float colorAmt
    {
        set { gaugeImage.color = Color.Lerp(fullColor, emptyColor, value); }
    }
}
