/*
 * Each frame, compares the object's world position on one axis with a threshold. Past it, the
 * object turns 180 degrees about another axis from its starting rotation; otherwise it returns to
 * that rotation.
 */
using UnityEngine;

public class DCFlipObject : MonoBehaviour {

	public enum VectorAxis
	{
		X, Y, Z
	}

	public VectorAxis flipAxis;
	public VectorAxis testAxis;
	public float offset;
	/// <summary>
	/// True flips when the position is greater than offset, false when it is less; a position
	/// exactly equal to offset never flips.
	/// </summary>
	public bool isGreater;

	Transform myTransform;

	Vector3 originalRot;

	// Use this for initialization
	void Awake () 
	{
		myTransform = transform;
		// Captured once in Awake, so both the flipped and unflipped states are measured from the
		// rotation at startup.
		originalRot = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool isFlip = false;

		switch(testAxis)
		{
		case VectorAxis.X:
			if((myTransform.position.x > offset && isGreater) || (myTransform.position.x < offset && !isGreater))
			{
				isFlip = true;
			}
			break;
		case VectorAxis.Y:
			if((myTransform.position.y > offset && isGreater) || (myTransform.position.y < offset && !isGreater))
			{
				isFlip = true;
			}
			break;
		case VectorAxis.Z:
			if((myTransform.position.z > offset && isGreater) || (myTransform.position.z < offset && !isGreater))
			{
				isFlip = true;
			}
			break;
		}

		if(isFlip)
		{
			switch(flipAxis)
			{
			case VectorAxis.X:
				transform.eulerAngles = originalRot+new Vector3(180, 0, 0);
				break;
			case VectorAxis.Y:
				transform.eulerAngles = originalRot+new Vector3(0, 180, 0);
				break;
			case VectorAxis.Z:
				transform.eulerAngles = originalRot+new Vector3(0, 0, 180);
				break;
			}
		}
		else
		{
			transform.eulerAngles = originalRot;
		}

	}
}
