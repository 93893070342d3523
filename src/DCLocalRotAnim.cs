/*
 * Drives the chosen local Euler angles of an anchor, its own object by default, with a curve of
 * time since enable, taken directly as degrees. Axes that are not selected keep their current
 * values. With randomStart, the start is pushed later by a random amount up to the curve's last
 * key time.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCLocalRotAnim : MonoBehaviour
{
	public GameObject anchor;
	public AnimationCurve animCurve;
	public bool x,y,z;

	public bool ignoreTimeScale;
	public bool randomStart;

	float startTime;

	Transform anchorTransform;

	void Awake()
	{
		if( anchor == null ) anchor = this.gameObject;
		anchorTransform = anchor.transform;
	}

	void OnEnable()
	{
		startTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if( randomStart )
		{
			// This makes elapsed time negative for a while, so the curve is read before its first
			// key at first.
			startTime += Random.Range( 0, animCurve[ animCurve.length - 1].time );
		}
		if( anchor == null ) anchor = this.gameObject;
		// The first pose always uses the curve at 0, even when randomStart has shifted the clock.
		float val = animCurve.Evaluate( 0 );
		anchorTransform.localEulerAngles = new Vector3(
			x ? val : anchor.transform.localEulerAngles.x,
			y ? val : anchor.transform.localEulerAngles.y,
			z ? val : anchor.transform.localEulerAngles.z
		);
	}
	
	void Update()
	{
		float val = animCurve.Evaluate( ( ignoreTimeScale ? Time.realtimeSinceStartup : Time.time ) - startTime );
		anchorTransform.localEulerAngles = new Vector3(
			x ? val : anchor.transform.localEulerAngles.x,
			y ? val : anchor.transform.localEulerAngles.y,
			z ? val : anchor.transform.localEulerAngles.z
		);
	}
}
