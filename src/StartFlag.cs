/*
 * Static flag set by the first StartFlag to wake; later copies destroy themselves, and the flag
 * clears on quit.
 */
using UnityEngine;

public class StartFlag : MonoBehaviour {

	public static bool _isStart;
	public static bool isStart{
		get
		{
			return _isStart;
		}
		set
		{
			_isStart = value;
		}
	}

	// Use this for initialization
	void Awake () {
		if(!isStart)
		{
			isStart = true;
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnApplicationQuit()
	{
		isStart = false;
	}
}
