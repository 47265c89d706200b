/*
 * Each time the object is enabled, it goes back to its first local position and Image colour,
 * scales to scalePathStart and spins linearly through three loops, then pulses to scalePathEnd and
 * back. After 1.5 seconds it rises to local Y moveY and fades its Image to transparent over 0.5
 * seconds, so it needs an Image on the same object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WoodenCreatThingDO : MonoBehaviour
{
    public Vector3 rotatePath;
    public Vector3 scalePathStart;
    public Vector3 scalePathEnd;
    public float doRotateTime;
    public float doScaleTime;
    public float moveY;
    private Vector3 startLocalPosition;
    private Color startColor;

    private void Awake()
    {
        startLocalPosition = this.transform.localPosition;
        startColor = this.transform.GetComponent<Image>().color;
    }

    private void OnEnable()
    {
        this.transform.localPosition = startLocalPosition;
        this.transform.GetComponent<Image>().color = startColor;
        this.transform.DOScale(scalePathStart, doScaleTime);
        // FastBeyond360 lets rotatePath exceed 360 degrees for full turns.
        this.transform.DOLocalRotate(rotatePath, doRotateTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(3).OnComplete(() =>
        {
            this.transform.DOScale(scalePathEnd, 0.05f).SetLoops(2, LoopType.Yoyo);
        });
        this.transform.DOLocalMoveY(moveY, 0.5f).SetDelay(1.5f);
        this.transform.GetComponent<Image>().DOFade(0, 0.5f).SetDelay(1.5f);
    }


}
