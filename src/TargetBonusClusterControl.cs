/*
 * Keeps a set number of bonus targets in play by popping hidden ones at random. OnEnable picks the
 * hunting or normal target group by game mode, activates it and fills targetBonus from its
 * children. Between TargetStart and TargetStop, Update checks at intervals read from a curve
 * against time since enabling. Each check starts one random hidden target while fewer than
 * activeTargetSize are active.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TargetBonusClusterControl : MonoBehaviour {
	public Transform normalTargetTab;
	public Transform huntingTargetTab;
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one exposed.
	/// </summary>
	public static TargetBonusClusterControl Instance;
	public int activeTargetSize = 3;
	public TargetBonusControl[] targetBonus;
	private List<TargetBonusControl> hideTargetList;
	private float nextUpdateTime;
	private float updateInterval = 1f;
	private bool isPlay;
	private float startTime;
	public AnimationCurve checkIntervalCurve;

	void Awake()
	{
		Instance = this;
		hideTargetList = new List<TargetBonusControl>();
	}

	void OnEnable()
	{
		startTime = Time.time;
		nextUpdateTime = Time.time + checkIntervalCurve.Evaluate(0);
		Transform useObj = null;
		Transform unUsedObj = null;
		if(DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun)
		{
			useObj = huntingTargetTab;
			unUsedObj = normalTargetTab;
		}
		else
		{
			useObj = normalTargetTab;
			unUsedObj = huntingTargetTab;
		}
		// Both groups need at least targetBonus.Length children; only that many are switched and
		// bound.
		for(int i = 0; i < targetBonus.Length; i++)
		{
			useObj.GetChild(i).gameObject.SetActive(true);
			unUsedObj.GetChild(i).gameObject.SetActive(false);
			targetBonus[i] = useObj.GetChild(i).GetComponent<TargetBonusControl>();
		}
	}

	public void TargetStart()
	{
		isPlay = true;
		// The curve gives the wait as a function of elapsed time, so check frequency can change
		// over the session.
		nextUpdateTime = Time.time + checkIntervalCurve.Evaluate(Time.time - startTime);
	}

	public void TargetStop()
	{
		isPlay = false;
	}

	void PopTarget(int count)
	{
		hideTargetList.Clear();
		for(int i = 0; i < targetBonus.Length; i++)
		{
			if(!targetBonus[i].IsActiveTarget())
			{
				hideTargetList.Add(targetBonus[i]);
			}
		}
		System.Random rand = new System.Random();
		// The hidden targets are shuffled and the first count are started; fewer start if fewer are
		// hidden.
		hideTargetList = hideTargetList.OrderBy(item => rand.Next()).ToList();
		for (int i = 0; i < hideTargetList.Count; i++)
		{
			if(i < count)
			{
				hideTargetList[i].fsm.SendEvent("START");
			}
		}
	}

	int GetActiveSize()
	{
		int cnt = 0;
		for(int i = 0; i < targetBonus.Length; i++)
		{
			if(targetBonus[i].IsActiveTarget())
			{
				cnt++;
			}
		}
		return cnt;
	}

	void Update()
	{
		// At most one target is popped per check, so filling several empty slots takes several
		// intervals.
		if (isPlay && Time.time > nextUpdateTime)
		{
			nextUpdateTime = Time.time + checkIntervalCurve.Evaluate(Time.time - startTime);
			if (GetActiveSize() < activeTargetSize) {
				PopTarget (1);
			}
		}
	}
}
