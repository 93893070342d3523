/*
 * Makes an object hover like the Y-limited variant: a ping-pong iTween path of ten random local
 * offsets around a recorded start, with no Y limits and no delayed start. The start is taken in
 * Awake, and again on each enable with initPosEveryEnable.
 */
using UnityEngine;

//--GameObject Anim
public class DCHoverMoveRect : MonoBehaviour
{
	Vector3 initPos;
	public bool initPosEveryEnable;
	public float range, speed;
	public bool x, y, z;
	void Awake()
	{
		// The start is the local position, the space the path moves in.
		initPos = gameObject.transform.localPosition;
	}
	void OnEnable()
	{
		if( initPosEveryEnable )
		{
			initPos = gameObject.transform.localPosition;
		}
		// Stop runs after the position is read, so a re-recorded start is wherever the previous
		// tween had left the object.
		iTween.Stop( gameObject );
		MoveAnim();
	}
	/// <summary>
	/// With x, y and z all off, all ten points equal initPos and the object stays put.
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
					y ? Random.Range( -range, range ) : 0,
					z ? Random.Range( -range, range ) : 0
				);
		}

		return path;
	}
	void MoveAnim()
	{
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
