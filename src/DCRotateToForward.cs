/*
 * Turns rotAnchor to face along the direction this object has moved over its last frameCount
 * frames, using a ring buffer of past world positions. E.g. with frameCount 5 at readPoint 10, it
 * reads the position stored at count 6 and looks at position plus (position minus that one).
 */
using UnityEngine;
using UnityEngine.UI;

public class DCRotateToForward : MonoBehaviour
{
	public int frameCount = 5;
	public Transform rotAnchor;
	public Vector3 upward;

	Transform myTransform;
	Vector3[] oldPos;
	int readPoint;
	
	public void Awake()
	{
		myTransform = this.transform;
		oldPos = new Vector3[frameCount];
		for( int i = 0; i < frameCount; i++ ) oldPos[i] = this.transform.position;
	}
	void OnEnable()
	{
		readPoint = 0;
		// Refilling every slot with the current position keeps positions from before the disable
		// out of the direction.
		for( int i = 0; i < frameCount; i++ ) oldPos[i] = this.transform.position;
	}
	/// <summary>
	/// Negative counts read slot 0, so the first frames compare against the position filled in on
	/// enable.
	/// </summary>
	Vector3 GetOldPos( int count )
	{
		if( count < 0 ) count = 0;
		return oldPos[count % frameCount];
	}
	void SetOldPos( int count, Vector3 pos )
	{
		if( count < 0 ) count = 0;
		oldPos[count % frameCount] = pos;
	}
	
	void Update()
	{
		if( myTransform == null ) return;
		rotAnchor.LookAt( myTransform.position * 2f - GetOldPos( readPoint - ( frameCount - 1 ) ), upward );
		SetOldPos( readPoint, myTransform.position );
		readPoint++;
	}
}
