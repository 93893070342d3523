/*
 * Makes an object hover by running iTween along a ping-pong path of ten random points around its
 * starting local position. The start is recorded in Awake, or again on each enable with
 * initPosEveryEnable. With startAtSecondFrame, a coroutine records it after the end of the current
 * frame instead. Y offsets can be clamped to absolute limits by useLimit.
 */
using System.Collections;
using UnityEngine;

//--GameObject Anim
public class DCHoverMove : MonoBehaviour
{
	Vector3 initPos;
	public bool initPosEveryEnable;
	public float range, speed;
	public bool x, y, z;
	public bool startAtSecondFrame;
	public bool useLimit = false;
	public float upperLimit = 0f;
	public float lowLimit = 0f;
	void Awake()
	{
		if( !startAtSecondFrame )
		{
			initPos = gameObject.transform.localPosition;
		}
	}
	void OnEnable()
	{
		// Stopping old tweens and the pending coroutine first keeps a re-enable from running two
		// paths at once.
		iTween.Stop( gameObject );
		StopAllCoroutines();
		if( !startAtSecondFrame )
		{
			if( initPosEveryEnable )
			{
				initPos = gameObject.transform.localPosition;
			}
			MoveAnim();
		}
		else
		{
			StartCoroutine( StartAtSecondFrame() );
		}
	}
	IEnumerator StartAtSecondFrame()
	{
		yield return new WaitForEndOfFrame();
		initPos = gameObject.transform.localPosition;
		MoveAnim();
	}

	float GetRandomYPos()
	{
		// E.g. range 2, initPos.y 5 and upperLimit 6: a draw of 1.5 gives 6.5, so the offset
		// becomes 1 and the point sits at y 6.
		float valFinal = Random.Range( -range, range );
				// The Y limits are compared with the local start position, to which the offset is added.
				if( useLimit && ( initPos.y + valFinal ) > upperLimit ) valFinal = upperLimit - initPos.y;
				if( useLimit && ( initPos.y + valFinal ) < lowLimit ) valFinal = lowLimit - initPos.y;

		return valFinal;
	}

	/// <summary>
	/// Each point is an offset from initPos on the enabled axes only, so with all three off every
	/// point equals initPos and nothing moves.
	/// </summary>
	Vector3[] GetLoopPath(
		int num
		)
	{

		Vector3[] path = new Vector3[num];

		for( int i = 0; i < num; i++ )
		{
			path[i] =
				initPos
				+
				new Vector3(
					x ? Random.Range( -range, range ) : 0,
					y ? GetRandomYPos() : 0,
					z ? Random.Range( -range, range ) : 0
				);
		}

		return path;
	}

	public void MoveAnim()
	{
		// Speed, not time, sets the duration, so a larger range gives longer legs at the same
		// pace; pingPong runs the path forward and back repeatedly.
		iTween.MoveTo(
			gameObject,
			iTween.Hash(
				"movetopath", false,
				"islocal", true,
				"speed", speed,
				"easetype", iTween.EaseType.linear,
				"looptype", iTween.LoopType.pingPong,
				"path", GetLoopPath( 10 )
			)
		);
	}
}
