using UnityEngine;

/// <summary>
/// On a collider tagged "target": passes a hit to the clay or bonus target it belongs to.
/// </summary>
public class TriggerLink : MonoBehaviour
{
    public void TargetHit()
    {
        TargetClayMove clay = GetComponentInParent<TargetClayMove>();
        if (clay != null)
        {
            clay.HitTarget();
            return;
        }
        TargetBonusControl bonus = GetComponentInParent<TargetBonusControl>();
        if (bonus != null)
        {
            bonus.HitTarget();
        }
    }
}
