// Stand-in for iTween (tween plug-in): MoveTo/RotateTo/Stop/Hash with the arguments the game passes; the component
// added to the target moves it over frames (straight segments through a path, linear, pingPong).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MoveTo and RotateTo add an iTween component to the target, halting any running tween of the same
/// kind; its first Update builds the points from the current transform, then each frame moves the
/// target along them and, at the end, halts or reverses and sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    Hashtable args;
    bool rotate, local, stopped, reverse;
    float time, elapsed, length;
    LoopType loop;
    Vector3[] points;

    public static Hashtable Hash(params object[] pairs)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.GetComponents<iTween>()) tween.Halt();
    }

    static void Launch(GameObject target, Hashtable raw, bool rotate)
    {
        var a = new Hashtable();
        foreach (DictionaryEntry e in raw) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // A new tween of the same kind replaces the running one.
        foreach (var old in target.GetComponents<iTween>()) if (old.rotate == rotate) old.Halt();
        var tween = target.AddComponent<iTween>();
        tween.args = a;
        tween.rotate = rotate;
        tween.local = a["islocal"] is bool l && l;
        // An easetype argument is never read, whereas real iTween eases by it and defaults to
        // easeOutExpo.
        tween.time = Num(a["time"], 1f);
        tween.loop = a["looptype"] is LoopType lt ? lt : LoopType.none;
    }

    static float Num(object v, float fallback) => v == null ? fallback : Convert.ToSingle(v);

    void Halt() { stopped = true; Destroy(this); }

    Vector3 Current => rotate ? (local ? transform.localEulerAngles : transform.eulerAngles) : (local ? transform.localPosition : transform.position);

    void Begin()
    {
        var from = Current;
        if (args["path"] is Vector3[] path)
        {
            bool fromCurrent = !(args["movetopath"] is bool m) || m;
            points = new Vector3[path.Length + (fromCurrent ? 1 : 0)];
            if (fromCurrent) points[0] = from;
            path.CopyTo(points, fromCurrent ? 1 : 0);
        }
        else
        {
            var to = args[rotate ? "rotation" : "position"] is Vector3 v ? v : from;
            to = new Vector3(Num(args["x"], to.x), Num(args["y"], to.y), Num(args["z"], to.z));
            // Rotations take the short way round on each axis.
            if (rotate) to = from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
            points = new[] { from, to };
        }
        for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
        if (args["speed"] != null) time = length / Num(args["speed"], 1f);
    }

    void Update()
    {
        if (stopped) return;
        if (points == null) Begin();
        elapsed += Time.deltaTime;
        float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(At(reverse ? 1f - p : p));
        if (p < 1f) return;
        if (loop == LoopType.none) Halt();
        else { elapsed = 0f; reverse = !reverse; }
        if (args["oncomplete"] is string method)
        {
            var receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The point at fraction u of the path's length.
    Vector3 At(float u)
    {
        float d = u * length;
        for (int i = 1; i < points.Length; i++)
        {
            float s = Vector3.Distance(points[i - 1], points[i]);
            if (d <= s || i == points.Length - 1) return Vector3.Lerp(points[i - 1], points[i], s > 0f ? d / s : 1f);
            d -= s;
        }
        return points[0];
    }

    void Apply(Vector3 v)
    {
        if (rotate) { if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; }
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }
}
