/*
 * A helmet that, on SetInit, detaches from its parent, clears its earlier tweens and spins without
 * stopping. While spinning it arcs to a point near the given position, with linear X and Z and a
 * rise-then-fall Y over MoveTm, and deactivates when the Z tween finishes.
 */
using UnityEngine;
using DG.Tweening;

public class MonsterHelmet : MonoBehaviour 
{
    bool isMove = true;
    Transform curTransform;
    public float MoveDistanceY;
    public float MoveTm;
    public float moveHighTmPercent;

    //目标
    Vector3 tarPos;

    float DistanceToTarget;
    void Awake()
    {
        curTransform = transform;
    }

    public void SetInit(Vector3 pos)
    {
        // Detaching keeps the world-space tweens from being moved by a parent that moves.
        curTransform.SetParent(null);
        // This clears the endless spin and any moves left from a previous flight of this pooled
        // object.
        curTransform.DOKill();
        isMove = true;
        // The integer overload of Random.Range gives −2, −1, 0 or 1 on each of the X and Z axes.
        tarPos = pos + new Vector3(Random.Range(-2, 2), 0, Random.Range(-2, 2));
        curTransform = transform;
        DistanceToTarget = Vector3.Distance(curTransform.position, tarPos);
        PathMove();
    }
    void PathMove()
    {
        // The spin turns 360 degrees every 0.1 s with infinite loops; only a DOKill stops it.
        curTransform.DORotate(new Vector3(0, 360, 0), 0.1f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
        curTransform.DOMoveY(curTransform.position.y + MoveDistanceY, MoveTm * moveHighTmPercent).SetEase(Ease.OutQuad).OnComplete(
            () =>
            {
                curTransform.DOMoveY(tarPos.y, MoveTm * (1f - moveHighTmPercent)).SetEase(Ease.InQuad);
            }
        );
        curTransform.DOMoveX(tarPos.x, MoveTm).SetEase(Ease.Linear);
        curTransform.DOMoveZ(tarPos.z, MoveTm).SetEase(Ease.Linear).OnComplete(
              () =>
              {
                  // Deactivation is tied to the Z tween, which ends with the X tween after MoveTm.
                  gameObject.SetActive(false);
              }
            );
    }
}
