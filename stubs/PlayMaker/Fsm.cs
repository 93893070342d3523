// Stand-in for PlayMaker (HutongGames.PlayMaker): the state machine (Fsm, FsmState, FsmStateAction).
// States are built in code: AddState(name, actions), AddTransition(from, event, to), AddGlobalTransition(event, to).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public GameObject Owner => Fsm.Owner != null ? Fsm.Owner.gameObject : null;
        public bool Finished { get; internal set; }
        /// <summary>
        /// Never called here, while in PlayMaker the editor calls it when the action is added to a
        /// state.
        /// </summary>
        public virtual void Reset() { }
        public virtual void OnEnter() { }
        /// <summary>
        /// The real class also has OnFixedUpdate and OnLateUpdate, which this stub does not have.
        /// </summary>
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }
        public virtual string ErrorCheck() => string.Empty;
        public void Finish() { Finished = true; }
        internal FsmStateAction Copy() => (FsmStateAction)MemberwiseClone();
    }

    public class FsmState
    {
        public readonly string Name;
        public readonly FsmStateAction[] Actions;
        public readonly Dictionary<string, string> Transitions = new Dictionary<string, string>();
        public FsmState(string name, FsmStateAction[] actions) { Name = name; Actions = actions; }
    }

    public class Fsm
    {
        const string FinishedEvent = "FINISHED";
        readonly Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
        readonly Dictionary<string, string> globalTransitions = new Dictionary<string, string>();
        public readonly FsmVariables Variables = new FsmVariables();
        public PlayMakerFSM Owner;
        public string StartState;
        bool started;
        public FsmState ActiveState { get; private set; }
        public FsmState PreviousActiveState { get; private set; }
        public string ActiveStateName => ActiveState?.Name;
        bool busy;
        FsmState pending;

        public FsmState AddState(string name, params FsmStateAction[] actions)
        {
            var state = new FsmState(name, actions);
            foreach (var a in actions) a.Fsm = this;
            states[name] = state;
            if (StartState == null) StartState = name;
            return state;
        }

        // The graph for an instantiated copy of the owner: fresh actions and variables, not started.
        internal Fsm CopyFor(PlayMakerFSM owner)
        {
            var f = new Fsm { Owner = owner, StartState = StartState };
            foreach (var s in states.Values)
            {
                var n = f.AddState(s.Name, Array.ConvertAll(s.Actions, a => a.Copy()));
                foreach (var t in s.Transitions) n.Transitions[t.Key] = t.Value;
            }
            foreach (var t in globalTransitions) f.globalTransitions[t.Key] = t.Value;
            foreach (var v in Variables.list) f.Variables.Add(v.Copy());
            return f;
        }

        public void AddTransition(string from, string eventName, string to) { states[from].Transitions[eventName] = to; }
        public void AddGlobalTransition(string eventName, string to) { globalTransitions[eventName] = to; }

        public void Start()
        {
            if (!started && StartState != null) Go(states[StartState]);
        }

        public void Event(FsmEvent fsmEvent) { if (fsmEvent != null) Event(fsmEvent.Name); }

        public void Event(string eventName)
        {
            if (!started) Start();
            var target = Target(eventName);
            if (target != null) Go(target);
        }

        public void SetState(string name) { Go(states[name]); }

        // Leaves the active state (its actions' OnExit run); the next Start begins at the start state.
        internal void Stop()
        {
            if (ActiveState != null) foreach (var a in ActiveState.Actions) a.OnExit();
            ActiveState = null;
            started = false;
        }
        public void GotoPreviousState() { if (PreviousActiveState != null) Go(PreviousActiveState); }

        FsmState Target(string eventName)
        {
            string to = null;
            if (ActiveState == null || !ActiveState.Transitions.TryGetValue(eventName, out to)) globalTransitions.TryGetValue(eventName, out to);
            return to == null ? null : states[to];
        }

        // A transition asked for while actions run waits until the running action returns.
        void Go(FsmState next)
        {
            if (busy) { pending = next; return; }
            busy = started = true;
            try
            {
                while (next != null)
                {
                    pending = null;
                    if (ActiveState != null)
                    {
                        foreach (var a in ActiveState.Actions) a.OnExit();
                        PreviousActiveState = ActiveState;
                    }
                    ActiveState = next;
                    foreach (var a in next.Actions) a.Finished = false;
                    foreach (var a in next.Actions) { a.OnEnter(); if (pending != null) break; }
                    if (pending == null) CheckFinished();
                    next = pending;
                }
            }
            finally { busy = false; }
        }

        public void Update()
        {
            if (ActiveState == null || busy) return;
            busy = true;
            pending = null;
            try
            {
                foreach (var a in ActiveState.Actions) { if (!a.Finished) a.OnUpdate(); if (pending != null) break; }
                if (pending == null) CheckFinished();
            }
            finally { busy = false; }
            if (pending != null) Go(pending);
        }

        // When every action of the state has called Finish(), FINISHED is sent.
        void CheckFinished()
        {
            foreach (var a in ActiveState.Actions) if (!a.Finished) return;
            pending = Target(FinishedEvent);
        }
    }
}
