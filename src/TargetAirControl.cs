/*
 * Controls a shooting target that can sway sideways, bob vertically, or both, depending on stage.
 * It scales itself from season, stage and the "zoom" boost level, and shows a score highlight for
 * an unfinished score mission. Callers step it through TargetInit, TargetSetMode, TargetMove, then
 * TargetEnd and TargetReturn. Only the Active state moves it in Update, and the end of the return
 * tween sends END to the attached state machine. Clicks are turned into state machine events by
 * its current state name.
 */
using UnityEngine;

public class TargetAirControl : MonoBehaviour {
	public AnimationCurve easeCurve;
	public TargetState targetState;
	public PlayMakerFSM fsm;
	public CircleHighlight highlightTarget;
	public Transform xMoveAnchor;
	public Transform yMoveAnchor;
	public Transform scaleAnchor;
	public enum TargetState
	{
		Ready = 0,
		Active,
		End,
		Return,
	}

	private bool isMoveAnim;
	private bool isYMoveAnim;
	public float xAnimOffset = 0.5f;
	public float yAnimOffsetBottom = 1f;
	public float yStandardPos = 1.6f;
	private float xSpeed;
	private float ySpeed;
	private float xAnimTarget;
	private float yAnimTarget;

	private StageData stageData;

	void OnEnable()
	{
		// Outside a started game nothing is subscribed or set up; OnDisable uses the same guard,
		// so the two stay paired.
		if(DataClass.Instance == null || !StartFlag.isStart) return;
		DataClass.Instance.gameData.OnBoostLevelChange.OnAction += UpdateTargetScale;
		DataClass.Instance.OnMissionDataChange.OnAction += UpdateMissionUI;
		// Applies the current zoom level at once instead of waiting for a change event.
		UpdateTargetScale("zoom", DataClass.Instance.gameData.GetBoostLevel("zoom"));
		// The highlight is kept only in single games on stage type 0; elsewhere it is hidden.
		if(DataClass.Instance.gameData.gameType == GameData.GameType.singleGame && DataClass.Instance.GetStageType() == 0)
		{
			stageData = DataClass.Instance.gameData.currentStageData;
			for(int i = 0; i < stageData.missionList.Count; i++)
			{
				if(stageData.missionList[i].missionType == MissionData.MissionType.SpecScore)
				{
					if(stageData.missionClearFlag[i])
					{
						highlightTarget.gameObject.SetActive(false);
					}
					else
					{
						// The mission value minus one is passed on, and UpdateCircle subtracts one
						// again to index its scale table.
						highlightTarget.UpdateCircle(stageData.missionList[i].missionValue - 1);
					}
				}
			}
		}
		else
		{
			highlightTarget.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		if(DataClass.Instance == null || !StartFlag.isStart) return;
		DataClass.Instance.gameData.OnBoostLevelChange.OnAction -= UpdateTargetScale;
		DataClass.Instance.OnMissionDataChange.OnAction -= UpdateMissionUI;
	}

	/// <summary>
	/// Shrinks the target by 0.07 per season plus up to 0.22 across stage numbers. For example,
	/// season 2 and stage 50 give 1 - (0.14 + 0.11) = 0.75.
	/// </summary>
	private float GetTargetSize()
	{
		GameData gameData = DataClass.Instance.gameData;
		return 1 - (gameData.selectedSeason * 0.07f + 
			(gameData.currentStageData.stageNum/ 100f * 0.22f));
	}

	private void UpdateMissionUI()
	{
		// Fetched here when OnEnable did not set it.
		if(stageData == null) stageData = DataClass.Instance.gameData.currentStageData;
		for(int i = 0; i < stageData.missionList.Count; i++)
		{
			if(stageData.missionList[i].missionType == MissionData.MissionType.SpecScore)
			{
				if(stageData.missionClearFlag[i])
				{
					highlightTarget.gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	void UpdateTargetScale(string boostId, int level)
	{
		if(boostId != "zoom") return;
		BoostStatic st = BoostStatic.dict["zoom"];
		float boostScale = 1f;
		// Level 0 keeps scale 1. Level n adds boostValue[n-1] percent, so a value of 20 gives 1.2.
		if(level != 0)
		{
			boostScale += st.boostValue[level - 1] / 100f;
		}
		scaleAnchor.localScale = Vector3.one * GetTargetSize() * boostScale * DCConst.airTargetSize;
		// Refreshes TargetScore after the resize.
		scaleAnchor.GetComponent<TargetScore>().SetTarget();
	}

	public bool IsActiveTarget()
	{
		return targetState == TargetState.Active;
	}

	public void TargetInit()
	{
		targetState = TargetState.Ready;
		iTween.Stop(xMoveAnchor.gameObject);
		iTween.Stop(yMoveAnchor.gameObject);
		xMoveAnchor.localPosition = Vector3.zero;
		yMoveAnchor.localPosition = new Vector3(0, yStandardPos, 0);
	}

	public void TargetSetMode()
	{
		GameData gameData = DataClass.Instance.gameData;
		// Stage types 2, 5 and 7 enable y motion, x motion or both. Other types keep the flags
		// from the previous call.
		int stageType = gameData.currentStageData.stageNum % DCConst.matchSize;
		int season = gameData.currentStageData.stageNum / DCConst.matchSize;
		if(stageType == 2)
		{
			isMoveAnim = false;
			isYMoveAnim = true;
			// Speed rises from 0.02 at season 0 to 0.04 at season 9 and is clamped beyond that.
			ySpeed = Mathf.InverseLerp(0, 9, season) * 0.02f + 0.02f;
		}
		else if(stageType == 5)
		{
			isMoveAnim = true;
			isYMoveAnim = false;
			xSpeed = Mathf.InverseLerp(0, 9, season) * 0.02f + 0.02f;
		}
		else if(stageType == 7)
		{
			isMoveAnim = true;
			isYMoveAnim = true;
			xSpeed = Mathf.InverseLerp(0, 9, season) * 0.02f + 0.02f;
			ySpeed = Mathf.InverseLerp(0, 9, season) * 0.02f + 0.02f;
		}
		// The first sway heads to the left or right edge with equal chance.
		xAnimTarget = xAnimOffset * (Random.Range(0 , 100) >= 50 ? -1 : 1);
		yAnimTarget = yAnimOffsetBottom;
	}

	public void TargetMove()
	{
		targetState = TargetState.Active;
	}

	public void TargetEnd()
	{
		targetState = TargetState.End;
		iTween.Stop(xMoveAnchor.gameObject);
		iTween.Stop(yMoveAnchor.gameObject);
	}

	public void TargetReturn()
	{
		targetState = TargetState.Return;
		// Only the x tween calls TargetReturnEnd; both tweens last 0.2 s, so the y tween finishes
		// at about the same time.
		iTween.MoveTo(xMoveAnchor.gameObject, iTween.Hash("isLocal", true, "x", 0, "time", 0.2f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "TargetReturnEnd"));
		iTween.MoveTo(yMoveAnchor.gameObject, iTween.Hash("isLocal", true, "y", yStandardPos, "time", 0.2f, "easeType", iTween.EaseType.linear));
	}

	void Update()
	{
		if(targetState == TargetState.Active)
		{
			if(isMoveAnim)
			{
				if(xMoveAnchor.localPosition.x < xAnimTarget)
				{
					// The curve is sampled at 0 at the current target and 1 at the opposite edge,
					// so it sets the speed along each leg.
					float time = Mathf.InverseLerp(xAnimTarget, -xAnimTarget, xMoveAnchor.localPosition.x);
					xMoveAnchor.localPosition = new Vector3(xMoveAnchor.localPosition.x + xSpeed * Time.deltaTime * easeCurve.Evaluate(time), 0, 0);
					if(xMoveAnchor.localPosition.x >= xAnimTarget)
					{
						// Flipping the target makes the anchor swing between -xAnimOffset and
						// +xAnimOffset.
						xAnimTarget = -xAnimTarget;
					}
				}
				else if(xMoveAnchor.localPosition.x > xAnimTarget)
				{
					float time = Mathf.InverseLerp(xAnimTarget, -xAnimTarget, xMoveAnchor.localPosition.x);
					xMoveAnchor.localPosition = new Vector3(xMoveAnchor.localPosition.x - xSpeed * Time.deltaTime * easeCurve.Evaluate(time), 0, 0);
					if(xMoveAnchor.localPosition.x <= xAnimTarget)
					{
						xAnimTarget = -xAnimTarget;
					}
				}
			}
			if(isYMoveAnim)
			{
				if(yMoveAnchor.localPosition.y < yAnimTarget)
				{
					// Sampled at 0 at the standard height and 1 at the bottom.
					float time = Mathf.InverseLerp(yStandardPos, yAnimOffsetBottom, yMoveAnchor.localPosition.y);
					yMoveAnchor.localPosition = new Vector3(0, yMoveAnchor.localPosition.y + ySpeed * Time.deltaTime * easeCurve.Evaluate(time), 0);
					if(yMoveAnchor.localPosition.y >= yAnimTarget)
					{
						yAnimTarget = yAnimOffsetBottom;
					}
				}
				else if(yMoveAnchor.localPosition.y > yAnimTarget)
				{
					float time = Mathf.InverseLerp(yStandardPos, yAnimOffsetBottom, yMoveAnchor.localPosition.y);
					yMoveAnchor.localPosition = new Vector3(0, yMoveAnchor.localPosition.y - ySpeed * Time.deltaTime * easeCurve.Evaluate(time), 0);
					if(yMoveAnchor.localPosition.y <= yAnimTarget)
					{
						// After reaching the bottom the target becomes the standard height, so the
						// anchor climbs back.
						yAnimTarget = yStandardPos;
					}
				}
			}
		}
	}

	/// <summary>
	/// Invoked by name through the iTween oncomplete callback.
	/// </summary>
	void TargetReturnEnd()
	{
		fsm.SendEvent("END");
	}

	void OnMouseDown()
	{
		if(fsm.ActiveStateName == "end")
		{
			fsm.SendEvent("NEXT");
		}
		if(fsm.ActiveStateName == "move")
		{
			fsm.SendEvent("SHOT");
		}
		if(fsm.ActiveStateName == "waitForStart")
		{
			fsm.SendEvent("START");
		}
	}
}
