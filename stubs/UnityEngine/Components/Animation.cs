// Stand-in for UnityEngine (engine): Animator (records the state played per layer and the parameters set; no animation).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        readonly Dictionary<int, AnimatorStateInfo> m_State = new Dictionary<int, AnimatorStateInfo>();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State[layer < 0 ? 0 : layer] = new AnimatorStateInfo { state = stateName, normalizedTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime };
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1) { Play(stateName, layer); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => m_State.TryGetValue(layer, out var s) ? s : default;

        public void SetTrigger(string name) { m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params[name] = false; }
        public void SetBool(string name, bool v) { m_Params[name] = v; }
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float v) { m_Params[name] = v; }
        public float GetFloat(string name) => m_Params.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int v) { m_Params[name] = v; }
        public int GetInteger(string name) => m_Params.TryGetValue(name, out var v) && v is int i ? i : 0;
    }
}
