/*
 * Each time the object is enabled, puts its Renderer on the sorting layer named in
 * sortingLayerName.
 */
using UnityEngine;

public class DCCanvasToLayer : MonoBehaviour {

	public CanvasRenderer canvas;
	public string sortingLayerName;

	// Use this for initialization
	void Awake () {
		// Falls back to this object's CanvasRenderer when none is assigned.
		if(canvas == null)
		{
			canvas = gameObject.GetComponent<CanvasRenderer>();
		}
	}
	
	void OnEnable()
	{
		gameObject.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}

}
