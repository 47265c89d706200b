/*
 * A gold pickup that SetInit sends in an arc to a given point. X and Z move linearly over MoveTm,
 * while Y first rises by MoveDistanceY and then drops to the target height. Nothing deactivates it
 * when it lands, so the coin stays at the landing point.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MonsterGold : MonoBehaviour 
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

    /// <summary>
    /// GoldDrop calls this right after spawning the coin, with the landing point already chosen.
    /// </summary>
    public void SetInit(Vector3 pos)
    {
        isMove = true;
        tarPos = pos;
        curTransform = transform;
        DistanceToTarget = Vector3.Distance(curTransform.position, tarPos);
        PathMove();
    }

    void PathMove()
    {
        // The rise takes moveHighTmPercent of MoveTm and the fall takes the rest, with the fall
        // starting only when the rise completes.
        curTransform.DOMoveY(curTransform.position.y + MoveDistanceY, MoveTm * moveHighTmPercent).SetEase(Ease.OutQuad).OnComplete(
           () =>
           {
               curTransform.DOMoveY(tarPos.y, MoveTm * (1f - moveHighTmPercent)).SetEase(Ease.InQuad);
           }
       );
        curTransform.DOMoveX(tarPos.x, MoveTm).SetEase(Ease.Linear);
        // The completion callback is empty, so arrival changes nothing.
        curTransform.DOMoveZ(tarPos.z, MoveTm).SetEase(Ease.Linear).OnComplete(
              () =>
              {
              }
            );
    }

    void OnDisable()
    {
    }

    IEnumerator WaitforTimeMove()
    {
        yield return new WaitForSeconds(MoveTm + 0.5f);
    }


}
