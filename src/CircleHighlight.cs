/*
 * Drives a target highlight made of two rings. UpdateCircle picks a scale pair by score, and
 * Update blinks the shared material's colour along a curve timed from enabling.
 */
using UnityEngine;

public class CircleHighlight : MonoBehaviour {
	public Vector2[] circleScale;
	public Transform outterBone;
	public Transform innerBone;
	public Color color1;
	public Color color2;
	public AnimationCurve blinkCurve;
	public Renderer render;
	private float startTime;
	private Material mat;
	void OnEnable()
	{
		startTime = Time.time;
		mat = render.sharedMaterial;
	}

	public void UpdateCircle(int score)
	{
		// Score 1 picks entry 0; any score past the end uses the last entry. The x value scales
		// the outer ring and y scales the inner ring.
		outterBone.localScale = Vector3.one * circleScale[Mathf.Clamp(score - 1, 0, circleScale.Length - 1)].x;
		innerBone.localScale = Vector3.one * circleScale[Mathf.Clamp(score - 1, 0, circleScale.Length - 1)].y;
	}

	void Update () {
		float t = blinkCurve.Evaluate(Time.time - startTime);
		// This writes to the shared material, so every renderer using it blinks too.
		mat.SetColor("_Color", Color.Lerp(color1, color2, t));
	}
}
