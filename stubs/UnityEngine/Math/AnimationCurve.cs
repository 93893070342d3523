// Stand-in for UnityEngine (engine): AnimationCurve and Keyframe (flat tangents: smooth between keys, clamped outside).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        /// <summary>
        /// Unity's Keyframe also carries in and out tangents; this one keeps only time and value.
        /// </summary>
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> m_Keys = new List<Keyframe>();
        public AnimationCurve(params Keyframe[] keys) { m_Keys.AddRange(keys); m_Keys.Sort((p, q) => p.time.CompareTo(q.time)); }

        public int length => m_Keys.Count;
        public Keyframe this[int i] => m_Keys[i];

        public float Evaluate(float t)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (t <= m_Keys[0].time) return m_Keys[0].value;
            if (t >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < t) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float s = (t - a.time) / (b.time - a.time);
            return a.value + (b.value - a.value) * s * s * (3f - 2f * s);
        }
    }
}
