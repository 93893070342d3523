/*
 * Starts the named GameObjectProvider objects when this object is enabled and quits them when it
 * is disabled, doing nothing if no provider instance exists.
 */
using UnityEngine;

public class DCToggleLink : MonoBehaviour {

	public string[] linkedObj;

	void OnEnable()
	{
		if(GameObjectProvider.Instance == null)
		{
			return;
		}

		for(int i = 0; i < linkedObj.Length; i++)
		{
			GameObjectProvider.Instance.StartupObject(linkedObj[i], null);
		}
	}

	void OnDisable()
	{
		if(GameObjectProvider.Instance == null)
		{
			return;
		}

		for(int i = 0; i < linkedObj.Length; i++)
		{
			GameObjectProvider.Instance.QuitObject(linkedObj[i]);
		}
	}

}
