/*
 * Stretches this RectTransform over its parent, larger by extendSize in each dimension; a plain
 * Transform makes rt null and throws.
 */
using UnityEngine;

public class StartAndFillRect : MonoBehaviour {

    public float extendSize;


    void RectToFill()
    {
        var rt = transform as RectTransform;
        rt.sizeDelta = new Vector2(extendSize, extendSize);
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.localPosition = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.pivot = Vector2.one * 0.5f;
    }
}
