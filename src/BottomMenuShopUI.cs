/*
 * Back button for the shop menu: in the "shop" state it returns to the previous state, otherwise
 * it sends BACK, and it does nothing without a GameControl.
 */
using UnityEngine;

public class BottomMenuShopUI : MonoBehaviour
{

    public void ButtonAct_Back()
    {
        if (GameControl.Instance == null)
        {
            return;
        }

        if (GameControl.Instance.fsm.ActiveStateName == "shop")
        {
            GameControl.Instance.fsm.Fsm.GotoPreviousState();
        }
        else
        {
            GameControl.Instance.fsm.SendEvent("BACK");
        }
    }
}
