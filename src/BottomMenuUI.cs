/*
 * Main bottom menu bar. Startup hides the back button only on the title screen. Back behavior
 * depends on the active state: the shop returns to the previous state, the title opens the exit
 * dialog, "vs" returns to the mode's menu unless a versus match is running, and any other state
 * gets BACK. The other buttons are ignored in "vs" while a versus match is in play.
 */
using UnityEngine;
using System;

public class BottomMenuUI : DCObject
{

    public GameObject backBtnObj;

    public override void Startup(object arg)
    {

        // Any other argument shows the button, including null or a non-string.
        if (arg == null || (arg as string) != "title")
        {
            backBtnObj.SetActive(true);
        } else if ((arg as string) =="title")
        {
            backBtnObj.SetActive(false);
        }

        base.Startup(arg);
    }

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
        else if (GameControl.Instance.fsm.ActiveStateName == "title")
        {
            GameControl.Instance.PopAppExitDialogue();
        }
        else if (GameControl.Instance.fsm.ActiveStateName == "vs")
        {

            if (!DataClass.Instance.gameData.isVSPlay)
            {
                // Boost costs are restored when backing out, and the data is saved only if the
                // restore reports a change.
                if (DataClass.Instance.ResotoreBoostCost())
                {
                    DataClass.Instance.SaveUserData();
                }
                // The event is chosen by mode. AirGun and ShotGun have their own events, and every
                // other mode sends BACK_AIRPISTOL.
                GameControl.Instance.fsm.SendEvent(
                    DataClass.Instance.gameData.selectedGameMode == DCGameMode.AirGun ? "BACK_AIRGUN" :
                    (DataClass.Instance.gameData.selectedGameMode == DCGameMode.ShotGun ? "BACK_SHOTGUN" : "BACK_AIRPISTOL"));
            }

     

        }
        else
        {

                GameControl.Instance.fsm.SendEvent("BACK");
            
        }
    }

    public void ButtonAct_SendEvent(string eventName)
    {

        if (GameControl.Instance.fsm.ActiveStateName.Equals("vs") && DataClass.Instance.gameData.isVSPlay)
        {
            return;
        }

        if (GameControl.Instance != null)
        {
            GameControl.Instance.fsm.SendEvent(eventName);
        }
    }

    public void ButtonAct_ToggleObject(string toggleObjectName)
    {

        if (GameControl.Instance.fsm.ActiveStateName.Equals("vs") && DataClass.Instance.gameData.isVSPlay)
        {
            return;
        }

        GameObject toggleObject = GameObjectProvider.Instance.GetObject(toggleObjectName);

        if (toggleObject != null)
        {

            // The object is toggled: an active object is quit, and an inactive one is started with
            // no argument.
            if (toggleObject.activeSelf)
            {
                GameObjectProvider.Instance.QuitObject(toggleObject);

            } else
            {
                GameObjectProvider.Instance.StartupObject(toggleObject, null);
            }
        }
    }

    public void ButtonAct_RandomBattle()
    {

        if (GameControl.Instance.fsm.ActiveStateName.Equals("vs") && DataClass.Instance.gameData.isVSPlay)
        {
            return;
        }

        RandomBattleTimerUI timerUI = GameObject.FindObjectOfType<RandomBattleTimerUI>();

        if (timerUI == null)
        {
            return;
        }

        // The random battle info opens only when the timer exists and has run out.
        if (timerUI.GetRemainTime() > 0f)
        {
            return;
        }

        PrefabProvider.Instance.InstancePrefab("randomBattleInfo", null, "UIAnchor");
    }
}
