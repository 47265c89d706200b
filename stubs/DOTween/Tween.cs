// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// Tween holds what every tween has: target, duration, ease, loops, delay, update type, callbacks,
// and the clock that moves it each frame. A tween takes its start value when it starts (after its
// delay); each frame it writes start + change * eased progress to its target. Restart loops begin
// again from the start, Yoyo loops play every second loop backwards, Incremental loops add the
// change once more each loop. A finite tween that ends calls OnUpdate and OnComplete and is gone.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal Ease ease = Ease.Unset;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal bool isIndependentUpdate;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool playing = true;
        bool started;
        // Time played since the start, or time waited while the delay runs.
        float elapsed;

        // Records the start value from the target.
        internal abstract void Startup();

        // Writes the value for the given loop (counted for Incremental) and eased progress.
        internal abstract void Evaluate(int loop, float easedProgress);

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (!started)
            {
                if (elapsed < delay)
                {
                    return;
                }
                elapsed -= delay;
                started = true;
                Startup();
            }
            if (loops >= 0 && elapsed >= duration * loops)
            {
                Complete();
                return;
            }
            int loop = (int)(elapsed / duration);
            Goto(loop, (elapsed - loop * duration) / duration);
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        // Jumps to the end of the last loop, calls OnUpdate and OnComplete, and ends the tween.
        internal void Complete()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            Goto(System.Math.Max(loops, 1) - 1, 1f);
            active = false;
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        void Goto(int loop, float progress)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                progress = 1f - progress;
            }
            Evaluate(loopType == LoopType.Incremental ? loop : 0, EaseCurves.Evaluate(ease, progress));
        }
    }

    public abstract class Tweener : Tween
    {
    }
}
