/*
 * Counts down DCConst.bonusFullTime seconds from the moment it is enabled. Each frame it shows
 * whole seconds with smaller hundredths, switches to warnColor at 5 seconds or less, and plays a
 * tick as each whole second from 5 down to 0 is crossed. When time reaches zero while the sub-game
 * state machine is in "aim", it sends TIMEOVER.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusTimeUI : MonoBehaviour {

    public UnityEngine.UI.Text timeText;
    public UnityEngine.UI.Image bgImage;
    public Color normalColor;
    public Color warnColor;

    private float oldTime;

    float startTime;
    float fullTime = DCConst.bonusFullTime;

    int soundTime = 5;

    void Awake()
    {
        fullTime = DCConst.bonusFullTime;
    }

    void OnEnable()
    {
        // Resetting on enable lets a reused timer restart its countdown and ticks.
        soundTime = 5;
        startTime = Time.time;
    }

    void Update()
    {
        float remaintime = Mathf.Clamp(fullTime - (Time.time - startTime), 0f, fullTime);
        // For example, 12.347 seconds gives 12 and 34, shown as "12.34".
        int decimalPlacesInt = Mathf.FloorToInt((remaintime - (int)remaintime) * 100);

        if (remaintime >= 20f)
        {
            timeText.text = string.Format("{0}.<size=70>{1:00}</size>", (int)remaintime, decimalPlacesInt);
        } else
        {
            // Below 20 seconds, a leading space is added to the text.
            timeText.text = string.Format(" {0}.<size=70>{1:00}</size>", (int)remaintime, decimalPlacesInt);
        }

        bgImage.color = remaintime > 5f ? normalColor : warnColor;
    
        // A tick fires when the remaining time crosses soundTime between two frames. soundTime
        // then drops by one, giving ticks at 5, 4, 3, 2, 1 and 0.
        if (oldTime > soundTime && remaintime <= soundTime)
        {
            soundTime -= 1;
            DCUtility.soundPopAtOrigin("ready");
        }

        oldTime = remaintime;

        // The clamp makes the remaining time exactly 0 once the time has elapsed, so this equality
        // check is reached.
        if (remaintime == 0f && SubGameControl.Instance.fsm.ActiveStateName == "aim")
        {
            SubGameControl.Instance.fsm.SendEvent("TIMEOVER");
        }
    }

}
