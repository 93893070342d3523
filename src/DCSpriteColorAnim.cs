/*
 * Tints a SpriteRenderer from startColor to endColor by a curve of scaled time since enable.
 * OnRefresh restarts the clock and applies the start value at once.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCSpriteColorAnim : MonoBehaviour
{
	public SpriteRenderer img;
	public AnimationCurve animCurve;
	public Color startColor, endColor;

	float startTime;

	void OnEnable()
	{
		startTime = Time.time;
		if( img == null ) img = this.gameObject.GetComponent<SpriteRenderer>();
	}
	/// <summary>
	/// Color.Lerp clamps the curve value, so the color stays between the two ends.
	/// </summary>
	void Update()
	{
		img.color = Color.Lerp(
			startColor,
			endColor,
			animCurve.Evaluate( Time.time - startTime )
		);
	}

	public void OnRefresh()
	{
		startTime = Time.time;
		img.color = Color.Lerp(
			startColor,
			endColor,
			animCurve.Evaluate( Time.time - startTime )
		);
	}
}
