/*
 * Two button actions pass their configured event name to the FSM of the main or the sub game
 * controller, and do nothing when that controller's singleton is absent.
 */
using UnityEngine;

public class ButtonToMainFsm : DCButtonToAction
{
	public string eventName;

    public override void ButtonAct()
    {
        if(GameControl.Instance != null)
        {
            GameControl.Instance.fsm.SendEvent(eventName);
        }
    }
}

public class ButtonToSubFsm : DCButtonToAction
{
    public string eventName;
    
    public override void ButtonAct()
    {
        if (SubGameControl.Instance != null)
        {
            SubGameControl.Instance.fsm.SendEvent(eventName);
        }
    }
}
