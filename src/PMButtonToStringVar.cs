/*
 * Button action that finds a registered FSM by GameObject name through GameObjectProvider and
 * assigns varValue to its string variable varName.
 */
using UnityEngine;

public class PMButtonToStringVar : DCButtonToAction
{
	public string fsmObjName;
	public string varName;
	public string varValue;

	public PMButtonToStringVar ()
	{
	}

	public override void ButtonAct ()
	{
		PlayMakerFSM targetFSM = GameObjectProvider.Instance.GetFSM (fsmObjName);
		targetFSM.FsmVariables.GetFsmString (varName).Value = varValue;
	}
}
