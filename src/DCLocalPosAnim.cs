/*
 * Moves a transform, its own by default, between local positions pos1 and pos2 by a curve of
 * seconds since enable.
 */
using UnityEngine;

//--GameObject Anim
public class DCLocalPosAnim : MonoBehaviour
{
	public Vector3 pos1, pos2;
	public AnimationCurve animCurve;
	public Transform targetObject;

	Transform myTransform;
	float startTime;

	void Awake()
	{
		if( targetObject == null )
		{
			targetObject = this.transform;
		}
	}

	void OnEnable()
	{
		startTime = Time.time;
		// Lerp at 0 is just pos1, so each enable snaps the object to pos1 before the first Update.
		targetObject.localPosition = Vector3.Lerp(
			pos1,
			pos2,
			0f
		);
	}
	
	void Update()
	{
		targetObject.localPosition = Vector3.Lerp(
			pos1,
			pos2,
			animCurve.Evaluate( Time.time - startTime )
		);
	}
}
