/*
 * Fetches the current time from a web time service in a coroutine and reports success and the time
 * to a callback. On error or timeout it reports false with the device's local time. Awake keeps
 * only the first instance, and only once StartFlag.isStart is set. isReady is false while a
 * request runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;

public class NTPTime : MonoBehaviour
{
    public static NTPTime Instance;
    public bool isReady;

    void Awake()
    {
        if (Instance != null || !StartFlag.isStart)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        isReady = false;
    }

    public void GetWWWTime(Action<bool, DateTime> timeReceive)
    {
        StartCoroutine(GetWWWTimeExecute(timeReceive));
    }

    public IEnumerator GetWWWTimeExecute(Action<bool, DateTime> timeReceive)
    {
        // The wait counts Time.deltaTime, which is scaled time, so with Time.timeScale at 0 the
        // request never times out.
        float timeOut = 5f;
        float timer = 0;

        bool failed = false;
        DateTime dateTime = DateTime.MinValue;

        WWW www = new WWW("http://nist.time.gov/actualtime.cgi?lzbc=siqm9b");

        isReady = false;
        while (!www.isDone)
        {
            if (timer > timeOut)
            {
                failed = true;
                break;
            }
            timer += Time.deltaTime;
            yield return null;
        }

        // Reads the value inside time="..." from the reply; a reply without a whole number there
        // counts as a failure.
        long time;
        if (string.IsNullOrEmpty(www.error) && !failed && long.TryParse(Regex.Match(www.text, @"(?<=\btime="")[^""]*").Value, out time))
        {
            // The reply's value is read as microseconds since the Unix epoch: 1500000000000000
            // becomes 1500000000000 milliseconds.
            double milliseconds = time / 1000.0;

            // This DateTime has unspecified kind, which ToLocalTime treats as UTC.
            DateTime epoch = new DateTime(1970, 1, 1);

            dateTime = epoch.AddMilliseconds(milliseconds).ToLocalTime();
            isReady = true;

            if (timeReceive != null)
                timeReceive(true, dateTime);
        }
        else
        {
            isReady = true;
            if (timeReceive != null)
                timeReceive(false, DateTime.Now);
        }
    }
}
