/*
 * Forwards messages to Debug.Log only while isLogAvailable is set and drops them otherwise.
 */
using UnityEngine;

public static class DCDebug{

	public static bool isLogAvailable;

	public static void Log(string str)
	{
		if(isLogAvailable)
		{
			Debug.Log(str);
		}
	}

}
