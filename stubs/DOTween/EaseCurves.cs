// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// The ease curves (Robert Penner's equations, as DOTween documents them): progress 0..1 in, eased
// progress out.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        const float BackOvershoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.Linear)
            {
                return t;
            }
            if (ease < Ease.InSine || ease > Ease.InOutBounce)
            {
                // Unset means DOTween's default ease, OutQuad. The Flash eases are not used by the
                // game and run as OutQuad too.
                return 1f - (1f - t) * (1f - t);
            }
            // From InSine to InOutBounce the enum runs in families of three: In, Out, InOut.
            int family = ((int)ease - (int)Ease.InSine) / 3;
            int kind = ((int)ease - (int)Ease.InSine) % 3;
            float s = family == 8 && kind == 2 ? BackOvershoot * 1.525f : BackOvershoot;
            switch (kind)
            {
                case 0:
                    return In(family, t, s);
                case 1:
                    return 1f - In(family, 1f - t, s);
                default:
                    return t < 0.5f ? In(family, 2f * t, s) / 2f : 1f - In(family, 2f - 2f * t, s) / 2f;
            }
        }

        // The "In" curve of each family; Out and InOut are its mirror images.
        static float In(int family, float t, float s)
        {
            switch (family)
            {
                case 0: // Sine
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case 1: // Quad
                    return t * t;
                case 2: // Cubic
                    return t * t * t;
                case 3: // Quart
                    return t * t * t * t;
                case 4: // Quint
                    return t * t * t * t * t;
                case 5: // Expo
                    return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case 6: // Circ
                    return 1f - (float)Math.Sqrt(1 - t * t);
                case 7: // Elastic, amplitude 1, period 0.3
                    if (t == 0f || t == 1f)
                    {
                        return t;
                    }
                    return -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - 0.075) * 2 * Math.PI / 0.3));
                case 8: // Back
                    return t * t * ((s + 1) * t - s);
                default: // Bounce
                    return 1f - OutBounce(1f - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
