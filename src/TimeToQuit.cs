/*
 * Hands its own object back to GameObjectProvider once quitTime seconds have passed since it was
 * last enabled or initialised. It uses unscaled real time when ignoreTimeScale is set. isCompleted
 * makes it quit only once per enable.
 */
using UnityEngine;

public class TimeToQuit: MonoBehaviour {
	public float quitTime=0.0f;
	public bool ignoreTimeScale=false;

	private float startTime;
	private bool isCompleted;

	public void Quit() {
		GameObjectProvider.Instance.QuitObject(this.gameObject);
	}
	
	public void Init(float _destroyTime, bool _disableObject, bool _ignoreTimeScale) {
		quitTime=_destroyTime;
		ignoreTimeScale=_ignoreTimeScale;
		isCompleted=false;
		startTime=ignoreTimeScale? Time.realtimeSinceStartup : Time.time;
	}

	void OnEnable() {
		isCompleted=false;
		startTime=ignoreTimeScale? Time.realtimeSinceStartup : Time.time;
	}

	void Update() {
		if(isCompleted==true) return ;


		// The comparison is strict, so a quitTime of 0 quits on the first Update after any time
		// has passed.
		if(((ignoreTimeScale)?Time.realtimeSinceStartup:Time.time)-startTime>quitTime) {
			isCompleted=true;
			Quit();
		} 
	}
}
