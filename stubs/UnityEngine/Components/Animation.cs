// Stand-in for UnityEngine (engine): Animator (records the state played per layer; no animation).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => name == state;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, AnimatorStateInfo> m_State = new Dictionary<int, AnimatorStateInfo>();

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State[layer < 0 ? 0 : layer] = new AnimatorStateInfo { state = stateName };
        }
        /// <summary>
        /// Switches state at once with no blend, unlike Unity, which cross-fades over the duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1) { Play(stateName, layer); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => m_State.TryGetValue(layer, out var s) ? s : default;
    }
}
