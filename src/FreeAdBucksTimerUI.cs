/*
 * Shows the cooldown before free ad bucks can be claimed and switches to the claim button when it
 * ends. The deadline is kept on the Time.realtimeSinceStartup clock. It is recomputed from the
 * saved LastFreeBucksTime on enable and on each change event, and Update checks it about every 0.2
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FreeAdBucksTimerUI : MonoBehaviour
{

    public Text timerText;
    public Image timeGauge;
    private float nextFreeBucksTime = 0f;
    public DCTab timerTab; //0=timer on, 1=button

    private bool isActivated = false;

    float nextUpdateTime;
    // Use this for initialization
    void OnEnable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }
        DataClass.Instance.userData.OnLastFreeBucksTimeChange.OnAction += UpdateTimer;
        nextUpdateTime = Time.realtimeSinceStartup;
        UpdateTimer(DataClass.Instance.userData.LastFreeBucksTime);
    }

    void OnDisable()
    {
        if (DataClass.Instance == null || !StartFlag.isStart)
        {
            return;
        }
        DataClass.Instance.userData.OnLastFreeBucksTimeChange.OnAction -= UpdateTimer;
    }

    void UpdateTimer(double lastTime)
    {
        isActivated = false;

        // Remaining seconds are (interval minutes minus minutes since the last claim) * 60,
        // floored at 0 and added to the current realtime. With a 30-minute interval and 12 minutes
        // elapsed, the deadline falls 1080 seconds from now.
        nextFreeBucksTime = Mathf.Max(0, (float)(DCConst.freeAdBucksIntervalMin - (DateTime.Now - DateTime.FromOADate(lastTime)).TotalMinutes) * 60.0f) + Time.realtimeSinceStartup;
        if (nextFreeBucksTime <= Time.realtimeSinceStartup)
        {
            isActivated = true;
        }
        UpdateMode();
    }

    void UpdateMode()
    {
        if (isActivated)
        {
            timerTab.TabSelect(1);
        }
        else
        {
            timerTab.TabSelect(0);

            timerText.text = (DCUtility.GetTimeString(nextFreeBucksTime - Time.realtimeSinceStartup +1f, 0));
            // One second is added before formatting the time text. The gauge uses a 120-second
            // span, so with 30 seconds left the fill is 1 - 30/120 = 0.75.
            timeGauge.fillAmount = 1f-(nextFreeBucksTime - Time.realtimeSinceStartup) / 120f;
        }
    }

    public float GetRemainTime()
    {
        return Mathf.Max(0, nextFreeBucksTime - Time.realtimeSinceStartup); 
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.realtimeSinceStartup >= nextUpdateTime)
        {
            // Adding 0.2 instead of resetting to the current time keeps a fixed cadence; after a
            // long stall, the check runs on consecutive frames until it catches up.
            nextUpdateTime += 0.2f;
            if (isActivated)
            {
                if (nextFreeBucksTime > Time.realtimeSinceStartup)
                {
                    isActivated = false;
                    UpdateMode();
                }
            }
            else
            {
                if (nextFreeBucksTime <= Time.realtimeSinceStartup)
                {
                    isActivated = true;
                    UpdateMode();
                }
                timerText.text = (DCUtility.GetTimeString(nextFreeBucksTime - Time.realtimeSinceStartup + 1f, 0));
                timeGauge.fillAmount = 1f - (nextFreeBucksTime - Time.realtimeSinceStartup) / 120f;
            }
        }


    }
}
