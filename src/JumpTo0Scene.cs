using UnityEngine;

public class JumpTo0Scene : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Any scene started directly loads scene 0 first, so the start scene always runs first.
		if(!StartFlag.isStart){
			Application.LoadLevel(0);
		}
	}
}
