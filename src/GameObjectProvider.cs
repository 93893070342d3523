/*
 * Keeps a registry of scene GameObjects grouped by name, and of PlayMaker FSMs keyed by their
 * GameObject's name, reached through a static instance. Awake fills it from preparedObjects, then
 * from the children of each grabAnchor, then from preparedFSM; InsertObject and RemoveObject
 * change it later. Callers fetch group members, or start, quit, disable or destroy a whole group.
 * These go through a DCObject component when the object has one and toggle active state otherwise.
 * Objects tagged GOPExcept are skipped by the start, quit, disable and kill paths.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectProvider : MonoBehaviour
{
	/// <summary>
	/// Only the immediate children of each anchor are registered; the anchor itself and deeper
	/// descendants are not.
	/// </summary>
	public Transform[]		grabAnchor;
	public PlayMakerFSM[] 	preparedFSM;
	/// <summary>
	/// Groups keyed by GameObject name. This and the other dictionaries are created lazily by
	/// whichever method touches them first.
	/// </summary>
	private Dictionary<string, List<GameObject> > objectStock;
	/// <summary>
	/// Per-name cursor for GetObject's round-robin. InsertObject creates it at 0 with each new
	/// group, and GetObject and GetObjectNotActive return null for names without one.
	/// </summary>
	private Dictionary<string, int> objectStockReadPoint;
	private Dictionary<string, PlayMakerFSM> fsmStock;

	private static GameObjectProvider instance;
	
	public static GameObjectProvider Instance {
	    get {
	        return instance;
	    }
	}

	public GameObject[] preparedObjects;

	/// <summary>
	/// The stocks fill in the order prepared objects, anchor children, FSMs. InsertObject ignores
	/// repeats, so an object listed in preparedObjects and also under an anchor is stored once.
	/// </summary>
	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Debug.LogWarning ("A singleton already exists! Destroying new one.");
			Destroy (this);
		}

		PreparedObjToStock ();
		GrabObjectFromAnchor ();
		PreparedFsmToStock ();
	}

	/// <summary>
	/// Runs after Awake, so the stocks are already filled when the provider's GameObject is
	/// switched off; callers keep using the component through Instance.
	/// </summary>
	void OnEnable ()
	{
		this.gameObject.SetActive (false);
	}

	private void GrabObjectFromAnchor ()
	{
		foreach (Transform anchor in grabAnchor) {
			foreach (Transform obj in anchor) {
				InsertObject (obj.gameObject);	
			}
		}
	}

	private void PreparedObjToStock ()
	{
		InsertObjectList (preparedObjects);
	}
	
	public void InsertObjectList (GameObject[] objs)
	{
		if (objs == null) {
			return;
		}

		foreach (GameObject obj in objs) {
			InsertObject (obj);	
		}
	}
	
	/// <summary>
	/// Hands out group members in turn, without checking whether they are active or destroyed.
	/// Example: with three objects under one name and the cursor at 0, calls return indices 0, 1
	/// and 2. The cursor is then 3, is reset, and the fourth call returns index 0. Unknown or empty
	/// groups give null.
	/// </summary>
	public GameObject GetObject (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject>> ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}
		if (objectStock.ContainsKey (oType) && objectStock [oType] != null && objectStock [oType].Count > 0 && objectStockReadPoint.ContainsKey (oType)) {
			// Checked before reading, so a cursor left past the end after RemoveObject shrank the
			// list also wraps to 0.
			if (objectStockReadPoint [oType] >= objectStock [oType].Count) {
				objectStockReadPoint [oType] = 0;	
			}
			GameObject returnObj = objectStock [oType] [objectStockReadPoint [oType]];
			objectStockReadPoint [oType]++;
			return returnObj;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Returns the first member in insertion order whose own activeSelf is off, without moving the
	/// GetObject cursor; an inactive parent does not count.
	/// </summary>
	public GameObject GetObjectNotActive (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}
		if (objectStock.ContainsKey (oType) && objectStock [oType] != null && objectStock [oType].Count > 0 && objectStockReadPoint.ContainsKey(oType)) {
			for (int i = 0; i < objectStock [oType].Count; i++) {
				// A destroyed member stays in the stock and is passed over.
				if (objectStock [oType] [i] != null && !objectStock [oType] [i].activeSelf) {
					return objectStock [oType] [i];	
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the stock's own list, not a copy, so changes to it change the group; null for an
	/// unknown name.
	/// </summary>
	public List<GameObject> GetObjectList (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject>> ();
		}

		if (objectStock.ContainsKey (oType)) {
			return objectStock [oType];	
		} else {
			return null;	
		}
	}
	
	/// <summary>
	/// Files the object under its name at insertion time; renaming it later does not move it.
	/// Clones named with Unity's (Clone) suffix form their own group.
	/// </summary>
	public void InsertObject (GameObject dcobj)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject>> ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}

		if (dcobj == null || string.IsNullOrEmpty (dcobj.name)) {
			return;
		}

		if (!objectStock.ContainsKey (dcobj.name)) {
			objectStock [dcobj.name] = new List<GameObject> ();	
		}
		
		if (!objectStockReadPoint.ContainsKey (dcobj.name)) {
			objectStockReadPoint [dcobj.name] = 0;	
		}

		List<GameObject> group = objectStock [dcobj.name];
		// The reference scan keeps each group free of duplicates, so a repeat insert does nothing.
		foreach (GameObject obj in group) {
			if (obj == dcobj) {
				return;	
			}
		}
		group.Add (dcobj);
	}

	private void PreparedFsmToStock ()
	{
		foreach (PlayMakerFSM fsm in preparedFSM) {
			InsertFSM (fsm);	
		}
	}

	/// <summary>
	/// Keyed by the FSM's GameObject name; a later FSM with the same name replaces the earlier one.
	/// </summary>
	private void InsertFSM (PlayMakerFSM fsm)
	{
		if (fsmStock == null) {
			fsmStock = new Dictionary<string, PlayMakerFSM> ();	
		}
		fsmStock [fsm.gameObject.name] = fsm;
	}

	public PlayMakerFSM GetFSM (string fsmName)
	{
		if (fsmStock != null && fsmStock.ContainsKey (fsmName)) {
			return fsmStock [fsmName];	
		} else {
			return null;	
		}
	}
	
	/// <summary>
	/// Removes the first reference-equal entry and returns at once, so the loop never continues
	/// over the changed list. The cursor and emptied groups are kept.
	/// </summary>
	public void RemoveObject (GameObject dcobj)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}

		if (!objectStock.ContainsKey (dcobj.name)) {
			return;	
		}

		List<GameObject> group = objectStock [dcobj.name];
		foreach (GameObject obj in group) {
			if (obj == dcobj) {
				group.Remove (obj);
				return;
			}	
		}
	}
	
	/// <summary>
	/// A DCObject gets Startup, with arg only when arg is non-null; any other object is just
	/// activated.
	/// </summary>
	public void StartupObject (GameObject obj, object arg = null)
	{
		if (obj == null || obj.tag == "GOPExcept") {
			return;	
		}
		DCObject dcobj = obj.GetComponent<DCObject> ();
		if (dcobj != null) {
			if (arg == null) {
				dcobj.Startup ();	
			} else {
				dcobj.Startup (arg);	
			}
		} else {
			obj.SetActive (true);	
		}
	}
	
	public void StartupObject (string oType, object arg = null)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}

		if (!objectStock.ContainsKey (oType)) {
			return;	
		}

		if (objectStock [oType] == null) {
			return;	
		}

		foreach (GameObject obj in objectStock[oType]) {
			StartupObject (obj, arg);	
		}
	}

	/// <summary>
	/// Starts each member and then its immediate children, all without arg; grandchildren are not
	/// visited.
	/// </summary>
	public void StartupChildObject (string oType, object arg = null)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}

		if (!objectStock.ContainsKey (oType)) {
			return;	
		}
		
		if (objectStock [oType] == null) {
			return;	
		}
		
		foreach (GameObject obj in objectStock[oType]) {
			if (obj == null) {
				continue;
			}
			StartupObject (obj);	
			foreach (Transform t in obj.transform) {
				StartupObject (t.gameObject);
			}
		}
	}

	public void QuitObject (GameObject obj)
	{
		if (obj == null || obj.tag == "GOPExcept") {
			return;	
		}
		if (obj.GetComponent<DCObject> () == null) {
			obj.SetActive (false);
		} else {
			obj.GetComponent<DCObject> ().Quit ();
		}

	}
	
	public void QuitObject (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}			
		
		if (!objectStock.ContainsKey (oType)) {
			return;	
		}
		
		if (objectStock [oType] == null) {
			return;	
		}
		
		foreach (GameObject obj in objectStock[oType]) {
			QuitObject (obj);	
		}
	}

	public void QuitChildObject (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}			
		
		if (!objectStock.ContainsKey (oType)) {
			return;	
		}
		
		if (objectStock [oType] == null) {
			return;	
		}
		
		foreach (GameObject obj in objectStock[oType]) {
			if (obj == null) {
				continue;
			}
			QuitObject (obj);	
			foreach (Transform t in obj.transform) {
				QuitObject (t.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Deactivates members directly, never calling DCObject.Quit as QuitObject(string) does.
	/// </summary>
	public void DisableObject (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}						
		if (!objectStock.ContainsKey (oType)) {
			return;	
		}
		
		if (objectStock [oType] == null) {
			return;	
		}		
		foreach (GameObject obj in objectStock[oType]) {
			if (obj == null || obj.tag == "GOPExcept") {
				continue;	
			}
			obj.SetActive (false);	
		}
	}
	
	/// <summary>
	/// Touches only members still active, across every group, bypassing DCObject.
	/// </summary>
	public void DisableAllActivedObject ()
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		foreach (string key in objectStock.Keys) {
			foreach (GameObject obj in objectStock[key]) {
				if (obj != null && obj.activeSelf && obj.tag != "GOPExcept") {
					obj.SetActive (false);					
				}
			}
		}
	}

	public void DisableAllActivedObject (string[] exceptObjct)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		foreach (string key in objectStock.Keys) {				
			// A negative index means the key is absent from exceptObjct, so only unlisted groups
			// are disabled.
			if (DCUtility.getIndexOfArray (exceptObjct, key) < 0) {
				foreach (GameObject obj in objectStock[key]) {
					if (obj != null && obj.activeSelf && obj.tag != "GOPExcept") {
						obj.SetActive (false);					
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The destroyed object stays in its stock list. Unity's null comparison then reports it as
	/// null, which the null checks in the group methods skip.
	/// </summary>
	public void KillObject (GameObject obj)
	{
		if (obj == null || obj.tag == "GOPExcept") {
			return;	
		}
		if (obj.GetComponent<DCObject> () == null) {
			// With time running, the object goes after a 0.001-second delay; otherwise it is
			// destroyed without delay.
			if (Time.timeScale > 0) {
				Destroy (obj, 0.001f);	
			} else {
				Destroy (obj);	
			}
		} else {
			obj.GetComponent<DCObject> ().Kill ();
		}
	}
	
	public void KillObject (string oType)
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		if (objectStockReadPoint == null) {
			objectStockReadPoint = new Dictionary<string, int> ();
		}						
		if (!objectStock.ContainsKey (oType)) {
			return;	
		}

		if (objectStock [oType] == null) {
			return;	
		}		

		foreach (GameObject obj in objectStock[oType]) {
			KillObject (obj);	
		}
	}
	
	/// <summary>
	/// Loads a GameObject from a Resources path and hands it to PrefabProvider to clone, parent and
	/// start. A path that fails to load makes PrefabProvider return null.
	/// </summary>
	public GameObject InstanceResource (string oType, object arg = null, GameObject parentObj = null)
	{
		var go = Resources.Load (oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab (go, arg, parentObj);	
	}
	
	public GameObject InstanceResource (string oType, Vector3 pos, Quaternion rot, object arg = null, GameObject parentObj = null)
	{
	    var go = Resources.Load (oType, typeof(GameObject)) as GameObject;
        return PrefabProvider.Instance.InstancePrefab (go, pos, rot, arg, parentObj);
	}
	
	/// <summary>
	/// The string overloads take parentObject as a tag and use the first GameObject found with it.
	/// </summary>
	public GameObject InstanceResource (string oType, object arg = null, string parentObject = null)
	{
		var go = Resources.Load (oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab (go, arg, GameObject.FindGameObjectWithTag (parentObject));	
	}
	
	public GameObject InstanceResource (string oType, Vector3 pos, Quaternion rot, object arg = null, string parentObject = null)
	{
		var go = Resources.Load (oType, typeof(GameObject)) as GameObject;
		return PrefabProvider.Instance.InstancePrefab (go, pos, rot, arg, GameObject.FindGameObjectWithTag (parentObject));
	}
	
	/// <summary>
	/// Each active member goes through QuitObject, so DCObjects get Quit and GOPExcept objects are
	/// spared there.
	/// </summary>
	public void QuitAllActivedObject ()
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		
		foreach( string key in objectStock.Keys ) {
			foreach( GameObject obj in objectStock[key] ) {
				if ( obj != null && obj.activeSelf ) {
					QuitObject (obj);				
				}
			}
		}
	}
	
	public void QuitAllActivedObject ( string[] exceptObjct )
	{
		if (objectStock == null) {
			objectStock = new Dictionary<string, List<GameObject> > ();
		}
		
		foreach( string key in objectStock.Keys ) {
			if ( DCUtility.getIndexOfArray<string>( exceptObjct, key ) < 0 ) {		
				foreach( GameObject obj in objectStock[key] ) {
					if ( obj != null && obj.activeSelf ) {
						QuitObject (obj);				
					}
				}
			}
		}
	}
}
