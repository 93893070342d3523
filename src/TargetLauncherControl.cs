/*
 * Launches shotgun clays from two tagged pads. InitTarget finds the pads and sets the launch
 * height range from the season. StartFire then runs a coroutine that picks a pad and fires two
 * clays 0.4 seconds apart, which the pads alternate between every two shots.
 */
using UnityEngine;
using System.Collections;

public class TargetLauncherControl : MonoBehaviour {
	public static TargetLauncherControl Instance;

	public Transform[] padObj;
	public Transform clayPref;

	private int minPos = 0;
	/// <summary>
	/// The exclusive upper bound for the random launch height in Fire.
	/// </summary>
	private int maxPos = 0;
	
	
	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	
	void Start () {
	}
	
	void Update () {
	}

	public void InitTarget() {
		padObj = new Transform[2];
		padObj[0]=GameObject.FindGameObjectWithTag("pad_1").transform;
		padObj[1]=GameObject.FindGameObjectWithTag("pad_2").transform;

		minPos = 0;
		maxPos = GetLevelPosition ();
	}
	
	public void StartFire(int count) {
		StartCoroutine (FireStep ());
	}

	public void StopFire() {
		// Also cancels a pending second clay if the coroutine is between waits.
		StopAllCoroutines();
	}
	IEnumerator FireStep() {
		int dir=0;
		if(DataClass.Instance.GetStageType()==2 || DataClass.Instance.gameData.gameType == GameData.GameType.vsGame) {
			// The pad switches every two shots. For example, shotCount 2 or 3 gives (2 / 2) % 2 =
			// 1, and 4 or 5 gives 0.
			dir = ( DataClass.Instance.gameData.scoreboardList[0].shotCount / 2) % 2;
		} else {
			dir = ( DataClass.Instance.gameData.currentShotCount/2 ) % 2;
		}

		DataClass.Instance.gameData.currentTargetObj [0] = padObj [dir].gameObject;

		yield return new WaitForSeconds (0.5f);

		Fire (dir, 0);

		yield return new WaitForSeconds (0.4f); 

		Fire(dir, 1);
	}

	void Fire(int padIndex, int id) {
		// The integer Range excludes maxPos, so season 0 (maxPos 2) launches at height 0 or 1.
		int height = Random.Range (minPos, maxPos);
		Transform clay = Instantiate (clayPref);
		clay.position = padObj [padIndex].position;
		clay.position = new Vector3 (clay.position.x, clay.position.y + height, clay.position.z);
		Quaternion newRot = padObj [padIndex].rotation;
		// The clay body keeps only the pad's yaw. Below height 3, its anchor child also takes the
		// pad's full tilt.
		newRot.eulerAngles = new Vector3 (0f, newRot.eulerAngles.y, 0f);
		clay.rotation = newRot;
		if (height < 3) {
			clay.Find ("anchor").rotation = padObj [padIndex].rotation;
		}
	
		// Higher clays get a smaller value: height 0 gives 11 and height 8 gives 3.
		clay.GetComponent<TargetClayMove>().InitClay(id, 11 - height);
	}

	int GetLevelPosition() {
		// Random battle always uses the widest range, heights 0 to 8.
		if (DataClass.Instance.gameData.isRandomBattleMode)
			return 9;

		switch (DataClass.Instance.gameData.selectedSeason) {
		case 0:
			return 2;
		case 1:
			return 3;
		case 2:
			return 5;
		case 3:
			return 7;
		default:
			return 9;
		}
	}
}
