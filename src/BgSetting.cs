/*
 * Whenever enabled, including in the editor, makes the assigned material the scene skybox.
 */
using UnityEngine;
[ExecuteInEditMode]
public class BgSetting : MonoBehaviour {
	public Material skyMap;


	void OnEnable()
	{
		UpdateLightMap();
	}

	void UpdateLightMap()
	{
		RenderSettings.skybox = skyMap;
	}
	
}
