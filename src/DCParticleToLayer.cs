/*
 * When enabled, puts the particle system's Renderer on the sorting layer named in
 * sortingLayerName. It uses this object's own ParticleSystem if none is assigned.
 */
using UnityEngine;

public class DCParticleToLayer : MonoBehaviour {

	public ParticleSystem ptcSystem;
	public string sortingLayerName;

	// Use this for initialization
	void Awake () {
		if(ptcSystem == null)
		{
			ptcSystem = gameObject.GetComponent<ParticleSystem>();
		}
	}
	
	void OnEnable()
	{
		ptcSystem.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
}
