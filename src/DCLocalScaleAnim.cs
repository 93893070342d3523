/*
 * Animates chosen local scale axes of an anchor by a curve of time since enable, times multiplier,
 * with time sped up by speedMultiflier. With scaleByInitScale, the value is also multiplied by the
 * scale recorded in Awake. OnEnable applies the curve's start value and sets an end time. Update
 * keeps evaluating and, with disableOnAnimEnd, turns the component off once that time passes.
 */
using UnityEngine;
using UnityEngine.UI;

//--GameObject Anim
public class DCLocalScaleAnim : MonoBehaviour
{
	public float multiplier = 1.0f;
	public GameObject anchor;
	public AnimationCurve animCurve;
	public bool x,y,z;
	public bool ignoreTimeScale;

	public bool disableOnAnimEnd;
	public bool randomStart;
	public float startDelay;
	public float speedMultiflier = 1.0f;
	public bool scaleByInitScale = false;
	
	float startTime;

	Transform anchorTransform;
	float animLength;
	float endTime;
	bool isStart;
	Vector3 initScale;
	void Awake()
	{
		if( anchor == null ) anchor = this.gameObject;
		anchorTransform = anchor.transform;

		// Total length is the curve at its speed plus the start delay; randomStart is not counted,
		// so disableOnAnimEnd may stop early.
		animLength = animCurve[ animCurve.length - 1 ].time / speedMultiflier + startDelay;
		// Recorded once, so scaleByInitScale always multiplies against the scale the anchor had at
		// Awake, not at each enable.
		initScale = anchor.transform.localScale;
	}

	void OnEnable()
	{
		isStart = true;
		// E.g. at time 10 with startDelay 0.5 and no randomStart, startTime is 10.5; at time 11
		// with speedMultiflier 2, the curve is read at 1. Before 10.5 it is read at negative
		// times.
		startTime = ( ignoreTimeScale ? Time.realtimeSinceStartup : Time.time ) +
			( randomStart ? Random.Range( 0, animCurve[ animCurve.length - 1].time ) : 0f )
			+ startDelay;
		if( anchor == null ) anchor = this.gameObject;
		float val = animCurve.Evaluate(0) * multiplier;
		// Each selected axis gets val, or val times the Awake scale with scaleByInitScale; the
		// other axes keep their current scale.
		anchorTransform.localScale = new Vector3(
			x ? scaleByInitScale ? val * initScale.x : val : anchor.transform.localScale.x,
			y ? scaleByInitScale ? val * initScale.y : val : anchor.transform.localScale.y,
			z ? scaleByInitScale ? val * initScale.z : val : anchor.transform.localScale.z
		);
		endTime = ignoreTimeScale ? Time.realtimeSinceStartup + animLength : Time.time + animLength;
	}
	
	void Update()
	{
		if( !isStart ) return;
		if( disableOnAnimEnd )
		{
			// The frame that disables the component still applies one last curve value below;
			// isStart stays false until the next enable.
			if( ( ignoreTimeScale && ( Time.realtimeSinceStartup > endTime ) ) || ( !ignoreTimeScale && ( Time.time > endTime ) ) )
			{
				isStart = false;
				enabled = false;
			}
		}
		
		float val = animCurve.Evaluate( speedMultiflier * ( ( ignoreTimeScale ? Time.realtimeSinceStartup : Time.time ) - startTime ) ) * multiplier;
		anchorTransform.localScale = new Vector3(
			x ? scaleByInitScale ? val * initScale.x : val : anchor.transform.localScale.x,
			y ? scaleByInitScale ? val * initScale.y : val : anchor.transform.localScale.y,
			z ? scaleByInitScale ? val * initScale.z : val : anchor.transform.localScale.z
		);
	}
}
