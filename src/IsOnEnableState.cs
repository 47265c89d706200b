/*
 * Each time the object is enabled it slides to vet1 and can follow with a short sideways shake; on
 * disable it snaps back to the position captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class IsOnEnableState : MonoBehaviour
{
    //是否抖动
    public bool isShack = false;
    //x坐标移动变量
    public float PosX = 0;
    public Vector3 vet1;
    Vector3 vet2;
    public float mtime = 0.2f;
    public Ease myEase = Ease.Linear;
    void Start()
    {
        vet2 = transform.localPosition;
    }

    void OnEnable()
    {
        // SetUpdate(true) runs the tween on unscaled time, so it still plays while the game is
        // paused through timeScale.
        transform.DOLocalMove(vet1, mtime, false).SetEase(myEase).SetUpdate(true).OnComplete(() =>
        {
            if (isShack == true)
            {
                StartCoroutine(WaitforScale());
            }
        });
    }

    private void OnDisable()
    {
        transform.localPosition = vet2;
    }

    IEnumerator WaitforScale()
    {
        yield return new WaitForSeconds(0.1f);

        // Two Yoyo loops move left by PosX and back again, 0.05 s each way.
        transform.DOLocalMove(new Vector3(transform.localPosition.x - PosX, transform.localPosition.y, transform.localPosition.z), 0.05f, false).SetLoops(2, LoopType.Yoyo);
    }
}
