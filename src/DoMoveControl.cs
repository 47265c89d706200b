/*
 * On every enable, tweens the local position from the position captured in Awake by addLocalMoveV3
 * over time seconds, with the chosen ease. It can loop forever with _looptype and can ignore
 * timescale. Disabling kills the tween.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl : MonoBehaviour
{
    public float time = 1;
    public LoopType _looptype = LoopType.Yoyo;
    private Transform ThisTF;
    Vector3 InitLocalPositionV3;
    public Vector3 addLocalMoveV3; //位置
    public bool isLoop;
    public bool isUnscaled;
    public Ease ease;
    public bool beDirOnPlayer;
    private void Awake()
    {
        ThisTF = transform;
        InitLocalPositionV3 = ThisTF.localPosition;
    }
    void OnEnable()
    {
        // Resetting to the captured start keeps repeated enables from stacking the offset.
        ThisTF.localPosition = InitLocalPositionV3;
        Tweener tweener = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time).SetEase(ease);
        if (isLoop)
        {
            tweener.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {
            tweener.SetUpdate(true);
        }

    }
    void OnDisable()
    {
        ThisTF.DOKill();
    }
}
