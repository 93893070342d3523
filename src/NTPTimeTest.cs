/*
 * A button handler asks the first NTPTime found for the time and prints the result with a success
 * marker; it throws if no NTPTime exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class NTPTimeTest : MonoBehaviour
{
    public Text timeText;

    public void ButtonAct_GetTime()
    {
        NTPTime ntp = FindObjectOfType<NTPTime>();

        ntp.GetWWWTime(delegate (bool isSuccess, System.DateTime nowSave)
        {
            timeText.text = (!isSuccess ? "X " : " > ") + "now : " + nowSave + "\n" +
                    "pst :" + System.TimeZoneInfo.ConvertTimeToUtc(nowSave.AddHours(-7));
        }
        );
    }
}
