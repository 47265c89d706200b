/*
 * Marks a pooled instance with its container and restores its original local scale each time it is
 * disabled.
 */
using UnityEngine;

public class PoolSign : MonoBehaviour {

    public Transform spawnParentTF;//父物体，区分ugui

    private Vector3 localScale;

    void Awake()
    {
        localScale = transform.localScale;//记录自己本地缩放，隐藏时恢复
    }

    void OnDisable()
    {
        transform.localScale = localScale;
    }
}
