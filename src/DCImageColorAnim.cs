/*
 * Tints a UI Image between two colors by an animation curve of the seconds since enable, in real
 * or scaled time. OnRefresh restarts the clock and applies the curve's start value at once.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCImageColorAnim : MonoBehaviour
{
	public Image img;
	public AnimationCurve animCurve;
	public Color startColor, endColor;

	float startTime;
	public bool ignoreTimeScale;

	void OnEnable()
	{
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if( img == null ) img = this.gameObject.GetComponent<Image>();
	}
	/// <summary>
	/// Color.Lerp clamps the curve value to 0..1, so the color never leaves the range between
	/// startColor and endColor.
	/// </summary>
	void Update()
	{
		img.color = Color.Lerp(
			startColor,
			endColor,
			animCurve.Evaluate( ignoreTimeScale ? Time.realtimeSinceStartup - startTime : Time.time - startTime )
		);
	}

	public void OnRefresh()
	{
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		img.color = Color.Lerp(
			startColor,
			endColor,
			animCurve.Evaluate( ignoreTimeScale ? Time.realtimeSinceStartup - startTime : Time.time - startTime )
		);
	}
}
