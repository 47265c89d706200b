// Stand-in for UnityEngine.AnimationCurve and Keyframe: a curve through its keys, cubic Hermite between
// them with the keys' slopes, flat before the first and after the last key. Description data, as
// JsonUtility writes it: { "m_Curve": [ { "time": 0, "value": 0, "inSlope": 0, "outSlope": 2 }, ... ] }
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] float m_Time;
        [SerializeField] float m_Value;
        [SerializeField] float m_InSlope;
        [SerializeField] float m_OutSlope;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InSlope = inTangent;
            m_OutSlope = outTangent;
        }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InSlope; } set { m_InSlope = value; } }
        public float outTangent { get { return m_OutSlope; } set { m_OutSlope = value; } }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Curve = new Keyframe[0];

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { m_Curve = keys; }

        /// <summary>
        /// keys hands out and takes the stored array itself, so editing an element of the returned
        /// array changes the curve; Unity's keys returns and stores copies, and such a change
        /// reaches the curve only by assigning keys again.
        /// </summary>
        public Keyframe[] keys { get { return m_Curve; } set { m_Curve = value; } }
        public int length { get { return m_Curve.Length; } }

        public float Evaluate(float time)
        {
            if (m_Curve.Length == 0) return 0f;
            if (time <= m_Curve[0].time) return m_Curve[0].value;
            for (int i = 1; i < m_Curve.Length; i++)
            {
                Keyframe a = m_Curve[i - 1], b = m_Curve[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                    + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return m_Curve[m_Curve.Length - 1].value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
        }
    }
}
