// Stand-in for PlayMaker (HutongGames.PlayMaker): FSM variables (FsmString, FsmFloat, FsmGameObject, FsmObject, FsmVar), FsmEvent, FsmTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        public string Name;
        public abstract object RawValue { get; }
        public abstract Type VariableType { get; }
        internal NamedVariable Copy() => (NamedVariable)MemberwiseClone();
    }

    public class NamedVariable<T> : NamedVariable
    {
        public T Value;
        public override object RawValue => Value;
        public override Type VariableType => typeof(T);
        public override string ToString() => Value == null ? "" : Value.ToString();
    }

    public class FsmString : NamedVariable<string>
    {
        public static implicit operator FsmString(string value) => new FsmString { Value = value };
    }

    public class FsmFloat : NamedVariable<float>
    {
        public static implicit operator FsmFloat(float value) => new FsmFloat { Value = value };
    }

    /// <summary>
    /// Unlike the real FsmGameObject, there is no implicit conversion from GameObject here.
    /// </summary>
    public class FsmGameObject : NamedVariable<GameObject> { }

    public class FsmObject : NamedVariable<UnityEngine.Object> { }

    // An action parameter bound to a variable; UpdateValue reads the variable's current value.
    public class FsmVar
    {
        public NamedVariable NamedVar;
        object value;
        public Type RealType => NamedVar.VariableType;
        public void UpdateValue() { value = NamedVar.RawValue; }
        public object GetValue() => value;
    }

    public class FsmVariables
    {
        internal readonly List<NamedVariable> list = new List<NamedVariable>();
        public void Add(NamedVariable variable) { list.Add(variable); }
        /// <summary>
        /// Only strings can be looked up by name here, while the real class also has GetFsmFloat,
        /// GetFsmGameObject and the like.
        /// </summary>
        public FsmString GetFsmString(string name) => list.Find(v => v is FsmString && v.Name == name) as FsmString;
    }

    public class FsmEvent
    {
        public readonly string Name;
        public FsmEvent(string name) { Name = name; }
    }

    public static class FsmTime
    {
        public static float RealtimeSinceStartup => Time.realtimeSinceStartup;
    }
}
