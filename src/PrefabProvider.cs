/*
 * Holds a list of prefabs looked up by name and makes clones of them through a static instance.
 * Every InstancePrefab overload that takes a name or a parent tag resolves it and ends in one of
 * two GameObject-parent versions. These instantiate, optionally parent the clone through
 * DCUtility.setToChild, and start its DCObject with arg.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabProvider : MonoBehaviour
{
	public static PrefabProvider Instance;
	
	public GameObject[] prefabObject;

	/// <summary>
	/// A second provider destroys its whole GameObject and leaves the first as Instance.
	/// </summary>
	void Awake ()
	{
		if (Instance != null) {
			Destroy (this.gameObject);	
		} else {
			Instance = this;		
		}
	}

	void OnEnable ()
	{
		this.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Returns the first prefab whose name equals oType, or null for an empty or unknown name.
	/// </summary>
	public GameObject GetPrefabObject (string oType)
	{
		if (string.IsNullOrEmpty (oType)) {
			return null;	
		}

		foreach (GameObject o in prefabObject) {
			if (o.name == oType) {
				return o;	
			}
		}
		return null;
	}

	/// <summary>
	/// Collects every prefab with the name; an empty result is returned as null, not as an empty
	/// array.
	/// </summary>
	public GameObject[] GetPrefabObjects(string oType)
	{
		List<GameObject> objList = new List<GameObject>();
		foreach (GameObject o in prefabObject) {
			if (o.name == oType) {
				objList.Add(o);
			}
		}
		if (objList.Count == 0) {
			return null;	
		}
		return objList.ToArray();
	}

	public GameObject InstancePrefab (string oType, object arg = null, GameObject parentObject = null)
	{
		return InstancePrefab (GetPrefabObject (oType), arg, parentObject);
	}

	public GameObject InstancePrefab (string oType, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		return InstancePrefab (GetPrefabObject (oType), pos, rot, arg, parentObject);
	}

	public GameObject InstancePrefab (string oType, object arg = null, string parentObject = null)
	{
		return InstancePrefab (GetPrefabObject (oType), arg, GameObject.FindGameObjectWithTag (parentObject));
	}

	public GameObject InstancePrefab (string oType, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
	{
		return InstancePrefab (GetPrefabObject (oType), pos, rot, arg, GameObject.FindGameObjectWithTag (parentObject));
	}

	public GameObject InstancePrefab (GameObject obj, object arg = null, string parentObject = null)
	{
		return InstancePrefab (obj, arg, GameObject.FindGameObjectWithTag (parentObject));
	}

	public GameObject InstancePrefab (GameObject obj, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
	{
		return InstancePrefab (obj, pos, rot, arg, GameObject.FindGameObjectWithTag (parentObject));
	}

	public GameObject InstancePrefab (GameObject obj, object arg = null, GameObject parentObject = null)
	{
		if (obj != null) {
			GameObject clone = Instantiate (obj);
			if (parentObject != null) {
				DCUtility.setToChild (clone, parentObject, true);		
			}
			// Startup is called only when arg is non-null, so a clone made without an argument is
			// left as Instantiate produced it.
			if (arg != null) {
				DCObject d = clone.GetComponent<DCObject> ();
				if (d != null) {
					d.Startup (arg);					
				}
			}
			return clone;
		}
		return null;
	}

	public GameObject InstancePrefab (GameObject obj, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObject = null)
	{
		if (obj != null) {
			GameObject clone = Instantiate (obj, pos, rot);
			if (parentObject != null) {
				// The positioned variant passes pos, rot and a unit scale on to setToChild.
				DCUtility.setToChild (clone, parentObject, pos, rot, Vector3.one, true);		
			}
			if (arg != null) {
				DCObject d = clone.GetComponent<DCObject> ();
				if (d != null) {
					d.Startup (arg);					
				}
			}
			return clone;
		}
		return null;
	}
}
