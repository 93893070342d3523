/*
 * Receives calls, such as animation events, that set the bound Text's contents or, on completion,
 * start the chosen game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimToTextChange : MonoBehaviour {

	public Text textUI;

	public void ChangeText(string str)
	{
		textUI.text = str;
	}

	public void EndAnimation()
	{
		// Any mode other than the three below sends no event.
		switch(DataClass.Instance.gameData.selectedGameMode)
		{
		case DCGameMode.AirGun:
			GameControl.Instance.fsm.SendEvent("START_AIRGUN");
			break;
		case DCGameMode.AirPistol:
			GameControl.Instance.fsm.SendEvent("START_AIRPISTOL");
			break;
		case DCGameMode.ShotGun:
			GameControl.Instance.fsm.SendEvent("START_SHOTGUN");
			break;
		}
	}
}
