using UnityEngine;

// Crosshair (object "Hairs"): GunControl moves anchor; ResetPosition centres it.
public class TrackingAimPoint : MonoBehaviour
{
    public RectTransform anchor;

    public void ResetPosition()
    {
        anchor.anchoredPosition = Vector2.zero;
    }
}
