using UnityEngine;

/// <summary>
/// Bonus pop-up target. Its FSM goes to "show" on START and back on HIT or TIMEOUT; the body
/// (with the "target" collider) is out only while shown.
/// </summary>
public class TargetBonusControl : MonoBehaviour
{
    public PlayMakerFSM fsm;
    public GameObject body;
    public float showTime = 3f;

    private float hideTime;

    public bool IsActiveTarget()
    {
        return fsm.ActiveStateName == "show";
    }

    void Update()
    {
        bool active = IsActiveTarget();
        if (active && !body.activeSelf)
        {
            hideTime = Time.time + showTime;
        }
        body.SetActive(active);

        if (active && Time.time > hideTime)
        {
            body.SetActive(false);
            fsm.SendEvent("TIMEOUT");
        }
    }

    public void HitTarget()
    {
        if (!IsActiveTarget()) return;
        body.SetActive(false);
        fsm.SendEvent("HIT");
    }
}
