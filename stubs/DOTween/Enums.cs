// Stand-in for DOTween (DG.Tweening): a small working replacement of the DOTween members this game
// calls, written from the callers and DOTween's documented behaviour (not DOTween's source).
// The enums the game names. Their members keep DOTween's order, because serialized fields of these
// types (DoMoveControl.ease and _looptype, IsOnEnableState.myEase ...) are stored as numbers.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        // Takes the shortest way to the end rotation, never more than 360 degrees.
        Fast,
        // Turns by the full difference between start and end angles, beyond 360 degrees.
        FastBeyond360
    }
}
