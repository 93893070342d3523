using UnityEngine;

public class BackToQuit : MonoBehaviour {

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))                                                        //if the "back" key is down,
		{
			// Skipping the quit while a level is loading keeps the back key from closing the app
			// mid-load.
			if (Application.isLoadingLevel) {return;}                                               //if we are loading a level, then return. This prevents App from quitting.
			Application.Quit();                                                                     //quit the application
		}
	}
}
