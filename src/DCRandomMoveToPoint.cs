/*
 * On each enable, puts a target back at the local position and rotation captured in Awake. After
 * startDelay seconds, it moves the target once with iTween to a random local point inside the
 * min/max box. Disabling stops the tween.
 */
using UnityEngine;

public class DCRandomMoveToPoint : MonoBehaviour
{
	public GameObject target;
	public Vector3 minRange;
	public Vector3 maxRange;
	public float speed;
	public iTween.EaseType easetype;
	public float startDelay;
	float startTime;
	Vector3 posCache;
	Quaternion rotCache;

	void Awake()
	{
		if( target == null )
		{
			target = this.gameObject;
		}

		posCache = target.transform.localPosition;
		rotCache = target.transform.localRotation;
	}

	void OnEnable()
	{
		Init();

		startTime = Time.time;
	}

	void Init()
	{
		target.transform.localPosition = posCache;
		target.transform.localRotation = rotCache;
	}

	void OnDisable()
	{
		iTween.Stop( target );
	}

	void StartMove()
	{
		iTween.MoveTo(
			target,
			iTween.Hash(
				"islocal", true,
				"position", new Vector3(
					Random.Range( minRange.x, maxRange.x ),
					Random.Range( minRange.y, maxRange.y ),
					Random.Range( minRange.z, maxRange.z )
				),
				"speed", speed,
				"easetype", easetype
			)
		);
	}

	void Update()
	{
		// Setting startTime to -1 makes the move fire only once per enable, since OnEnable sets
		// startTime to the current time again.
		if( startTime >= 0 && Time.time > startTime + startDelay )
		{
			startTime = -1;
			StartMove();
		}
	}
}
