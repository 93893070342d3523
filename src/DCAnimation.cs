using UnityEngine;
using System;
using System.Collections.Generic;

// Timers and number count-ups run over frames by a DCAnimation component that the static calls
// add to the target object, so they pause while the object is inactive and die with it.
public class DCAnimation : MonoBehaviour
{
    class Anim
    {
        public float time;
        public float elapsed;
        public bool unscaledTime;
        public bool loop;
        public long from;
        public long to;
        public int step;
        public int shownStep;
        public Action<long> stepAction;
        public Action endAction;
    }

    List<Anim> anims = new List<Anim>();

    static DCAnimation GetRunner(GameObject target, bool removeExisting)
    {
        DCAnimation runner = target.GetComponent<DCAnimation>();
        if (runner == null) runner = target.AddComponent<DCAnimation>();
        if (removeExisting) runner.anims.Clear();
        return runner;
    }

    // Calls endAction once time seconds have passed (unscaled: ignores Time.timeScale).
    // removeExisting drops the animations already running on the target.
    public static void AddWaitAnim(GameObject target, float time, Action endAction, bool unscaledTime, bool removeExisting)
    {
        Anim a = new Anim();
        a.time = time;
        a.endAction = endAction;
        a.unscaledTime = unscaledTime;
        GetRunner(target, removeExisting).anims.Add(a);
    }

    // Counts from `from` to `to` in `step` evenly timed steps over `time` seconds, calling
    // stepAction with each value (the first at once, the last is `to`), then endAction. A looping
    // count starts again from `from` and never ends.
    public static void AddCountAnim(GameObject target, long from, long to, int step, float time, bool loop, Action<long> stepAction, Action endAction, bool unscaledTime, bool removeExisting)
    {
        Anim a = new Anim();
        a.from = from;
        a.to = to;
        a.step = Mathf.Max(1, step);
        a.time = time;
        a.loop = loop;
        a.stepAction = stepAction;
        a.endAction = endAction;
        a.unscaledTime = unscaledTime;
        GetRunner(target, removeExisting).anims.Add(a);
    }

    public static void Stop(GameObject target)
    {
        DCAnimation runner = target.GetComponent<DCAnimation>();
        if (runner != null) runner.anims.Clear();
    }

    void Update()
    {
        foreach (Anim a in anims.ToArray())
        {
            // A callback may have stopped it.
            if (!anims.Contains(a)) continue;
            a.elapsed += a.unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (a.stepAction != null)
            {
                int k = a.time > 0f ? Mathf.Min(a.step, Mathf.FloorToInt(a.elapsed / a.time * a.step) + 1) : a.step;
                if (a.shownStep < k)
                {
                    // Only the latest step of the frame is shown.
                    a.shownStep = k;
                    a.stepAction(a.step == 1 ? a.to : a.from + (a.to - a.from) * (k - 1) / (a.step - 1));
                }
            }
            if (a.elapsed >= a.time && anims.Contains(a))
            {
                if (a.loop)
                {
                    a.elapsed = 0f;
                    a.shownStep = 0;
                    continue;
                }
                anims.Remove(a);
                if (a.endAction != null) a.endAction();
            }
        }
    }
}
