/*
 * Blasts a set of child fragments apart from a point and destroys the whole object once each
 * fragment's randomized lifetime has run out. Awake records every child's starting pose once. Each
 * OnEnable restores that pose, switches the fragments to physics, applies a random explosion and
 * spin, and plays a break sound. Update then counts fragments down as their lifetimes pass.
 */
using UnityEngine;

public class FragmentControl : MonoBehaviour {
	public Transform exploPoint;
	public float exploPower = 500f;
	public float exploPowerVariable = 100f;
	public float torqueSpeed = 200f;
	public Transform fragmentAnchor;
	public float life;
	public float lifeVariable;
	/// <summary>
	/// Absolute expiry time per fragment; -1 marks a fragment already counted as expired.
	/// </summary>
	private float[] lifeArray;
	private GameObject[] fragmentObjectArray;
	private Vector3[] fragmentObjectPos;
	private Vector3[] fragmentObjectRot;
	private float fragmentCount;
	private float startTime;
	public string breakSound;
	private bool isActive;

	void Awake()
	{
		isActive = false;
		fragmentCount = fragmentAnchor.childCount;
		lifeArray = new float[fragmentAnchor.childCount];
		fragmentObjectArray = new GameObject[fragmentAnchor.childCount];
		fragmentObjectPos = new Vector3[fragmentAnchor.childCount];
		fragmentObjectRot = new Vector3[fragmentAnchor.childCount];
		int i = 0;
		// Fragments are matched to these arrays by child order, so OnEnable needs the same
		// children in the same order.
		foreach(Transform chip in fragmentAnchor)
		{
			lifeArray[i] = Random.Range(life - lifeVariable / 2, life + lifeVariable / 2) + startTime;
			fragmentObjectArray[i] = chip.gameObject;
			fragmentObjectPos[i] = chip.localPosition;
			fragmentObjectRot[i] = chip.localEulerAngles;
			// Kinematic until OnEnable, so fragments stay put at their recorded pose.
			chip.GetComponent<Rigidbody>().isKinematic = true;
			i++;
		}
	}

	void OnEnable()
	{
		this.enabled = true;
		isActive = true;
		startTime = Time.time;
		fragmentCount = fragmentAnchor.childCount;
		int i = 0;
		foreach(Transform chip in fragmentAnchor)
		{
			chip.localPosition = fragmentObjectPos[i];
			chip.localEulerAngles = fragmentObjectRot[i];
			// For example, life 2 and lifeVariable 1 give an expiry between 1.5 and 2.5 seconds
			// after enabling.
			lifeArray[i] = Random.Range(life - lifeVariable / 2, life + lifeVariable / 2) + startTime;
			chip.GetComponent<Rigidbody>().isKinematic = false;
			chip.GetComponent<Rigidbody>().velocity = Vector3.zero;
			// Force is exploPower ± half of exploPowerVariable, falling off over a radius of 10
			// around exploPoint.
			chip.GetComponent<Rigidbody>().AddExplosionForce(Random.Range(exploPower - exploPowerVariable / 2, exploPower + exploPowerVariable / 2), exploPoint.position, 10);
			chip.GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-torqueSpeed, torqueSpeed), Random.Range(-torqueSpeed, torqueSpeed), Random.Range(-torqueSpeed, torqueSpeed));
			i++;
		}
		DCUtility.soundPop(gameObject, breakSound);
	
	}

	void Update()
	{
		for(int i = 0; i < lifeArray.Length; i++)
		{
			// The > 0 test stops a fragment from being subtracted twice once it is set to -1.
			if(lifeArray[i] > 0 && Time.time > lifeArray[i])
			{
				lifeArray[i] = -1;
				fragmentCount--;
			}
		}
		if(fragmentCount <= 0)
		{
			Quit();
		}
	}

	void Quit()
	{
		Destroy(gameObject);
	}
}
