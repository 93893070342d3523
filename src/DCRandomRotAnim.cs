/*
 * Rotates the object with iTween to a random local Euler offset from the rotation captured in
 * Awake. With loop, it picks a new target each time a rotation finishes, and each enable first
 * resets to the captured rotation.
 */
using UnityEngine;

public class DCRandomRotAnim : MonoBehaviour
{
	Vector3 rotCache;
	public float range, speed;
	public bool x, y, z;
	public iTween.EaseType easetype;
	public bool loop;

	void Awake()
	{
		rotCache = transform.localEulerAngles;
	}

	void OnEnable()
	{
		transform.localEulerAngles = rotCache;
		RotAnim();
	}

	void OnDisable()
	{
		iTween.Stop( gameObject );
	}

	Vector3 GetRandRot()
	{
		return rotCache + new Vector3(
					x ? Random.Range( -range, range ) : 0,
					y ? Random.Range( -range, range ) : 0,
					z ? Random.Range( -range, range ) : 0
		);
	}

	void RotAnim()
	{
		iTween.RotateTo(
			gameObject,
			iTween.Hash(
				"movetopath", false,
				"islocal", true,
				"speed", speed,
				"easetype", easetype,
				"rotation", GetRandRot(),
				"oncomplete", "EndRot"
			)
		);
	}
	/// <summary>
	/// iTween calls this by name through oncomplete; each new target is again relative to rotCache,
	/// so the rotation stays within range of it.
	/// </summary>
	void EndRot()
	{
		if( loop ) RotAnim();
	}
}
