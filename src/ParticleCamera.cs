/*
 * Renders an orthographic camera by hand into a half-resolution render texture once per frame,
 * from a coroutine that waits for the end of each frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Camera))]
public class ParticleCamera : MonoBehaviour
{
	private RenderTexture _renderTexture;
	
	void Awake ()
	{
		if (GetComponent<Camera>().orthographic == false) {
			Debug.LogError ("The particle camera must be orthographic in order to work.");
		}
		// Integer half of the screen height, so the view spans Screen.height world units
		// vertically; at 1080 pixels the size is 540.
		GetComponent<Camera>().orthographicSize = Screen.height / 2;
		
		_renderTexture = new RenderTexture (Screen.width / 2, Screen.height / 2, 16);
		GetComponent<Camera>().targetTexture = _renderTexture;
		
		StartCoroutine (RenderParticles ());

		// The camera only renders from the coroutine; deactivating the object would stop it.
		GetComponent<Camera>().enabled = false;
	}
	
	IEnumerator RenderParticles ()
	{
		while (true) {
			RenderTexture currentRT = RenderTexture.active;
			RenderTexture.active = GetComponent<Camera>().targetTexture;
			GetComponent<Camera>().Render ();
			RenderTexture.active = currentRT;

			yield return new WaitForEndOfFrame ();
		}
	}
}
