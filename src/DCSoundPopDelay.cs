using UnityEngine;

public class DCSoundPopDelay : MonoBehaviour {

	public string soundName;
	public float delayTime;

	/// <summary>
	/// Static, so the delay is shared by all instances: one pop blocks every other within
	/// delayTime.
	/// </summary>
	private static float popTime;

	void OnEnable()
	{
		// Both sides come from GetGameTime, so delayTime is in that function's unit.
		if( DCUtility.GetGameTime() - popTime < delayTime ) return;
		popTime = DCUtility.GetGameTime();
		DCUtility.soundPopAtOrigin( soundName, false );
	}
}
