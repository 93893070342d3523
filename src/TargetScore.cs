using UnityEngine;

/// <summary>
/// Paper target rings, decimal scoring: 11 minus the distance from the centre in ring widths,
/// floored to one decimal, at most 10.9, 0 outside the 1 ring. 10.5 and over is a perfect shot.
/// </summary>
public class TargetScore : MonoBehaviour
{
    // Ring width in the target's own (unscaled) units. The 8 ring's outer line lies 3 widths
    // out, at 0.2, as AirgunVSPTopStateUI draws it.
    public float ringWidth = 0.2f / 3f;

    private float ringSize;

    void Awake()
    {
        SetTarget();
    }

    // Called after the target is rescaled (zoom boost), so rings grow with the target.
    public void SetTarget()
    {
        ringSize = ringWidth * transform.lossyScale.x;
    }

    public float GetScore(Vector3 hitPoint)
    {
        // Offset on the target's face, in its own axes; depth (z) is ignored.
        Vector3 offset = transform.InverseTransformDirection(hitPoint - transform.position);
        Vector2 pos = new Vector2(offset.x, offset.y) / ringSize;

        DataClass.Instance.gameData.airGunTargetPosition.Add(pos * ringWidth);

        float score = Mathf.Floor((11f - pos.magnitude) * 10f) / 10f;
        if (score < 1f) return 0f;
        return Mathf.Min(score, 10.9f);
    }
}
