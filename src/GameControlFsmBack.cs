/*
 * Sends the shared GameControl state machine back to its previous state.
 */
using UnityEngine;

public class GameControlFsmBack : MonoBehaviour {
	void BackEvent()
	{
		GameControl.Instance.fsm.Fsm.GotoPreviousState();
	}
}
