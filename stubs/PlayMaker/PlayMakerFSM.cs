// Stand-in for PlayMaker (PlayMakerFSM): the component that owns an Fsm, starts it in Start and updates it every frame;
// as PlayMaker's Reset On Disable, a disabled FSM leaves its state and starts over when enabled again.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    Fsm fsm;

    // An instantiated copy still points at the original's Fsm: it gets its own copy of the graph.
    public Fsm Fsm
    {
        get
        {
            if (fsm == null) fsm = new Fsm { Owner = this };
            else if (!ReferenceEquals(fsm.Owner, this)) fsm = fsm.CopyFor(this);
            return fsm;
        }
    }

    public FsmVariables FsmVariables => Fsm.Variables;
    public string ActiveStateName => Fsm.ActiveStateName;
    public void SendEvent(string eventName) { Fsm.Event(eventName); }
    public void SetState(string stateName) { Fsm.SetState(stateName); }

    bool stopped;
    void Start() { Fsm.Start(); }
    void OnEnable() { if (stopped) { stopped = false; Fsm.Start(); } }
    void OnDisable() { stopped = true; Fsm.Stop(); }
    void Update() { Fsm.Update(); }
}
