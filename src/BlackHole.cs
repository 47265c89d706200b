/*
 * The alarm bomb of 闹铃炸弹 levels. Enemies make for it instead of the player (NormalEnemy,
 * RemoteEnemy read curTransform) and do not attack. Each enemy that comes within attractRadius is
 * told once that it is being drawn in (Enemy.SetEnemyBeAttract), with the ground point under the
 * bomb.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlackHole : MonoBehaviour
{
    public static BlackHole Instance;
    [NonSerialized]
    public Transform curTransform;
    public float attractRadius;

    List<Enemy> attractEnemys = new List<Enemy>();

    void Awake()
    {
        Instance = this;
        curTransform = transform;
    }

    void Update()
    {
        List<Enemy> enemys = LevelManager.instance.LevelEnemys;
        for (int i = 0; i < enemys.Count; i++)
        {
            if (!enemys[i].isWillDead && !attractEnemys.Contains(enemys[i])
                && Vector3.Distance(enemys[i].curTransform.position, curTransform.position) <= attractRadius)
            {
                attractEnemys.Add(enemys[i]);
                enemys[i].SetEnemyBeAttract(curTransform, GetGroundPoint());
            }
        }
    }

    Vector3 GetGroundPoint()
    {
        RaycastHit hit;
        if (Physics.Raycast(curTransform.position, -Vector3.up, out hit, 100, ConstData.GroundLayerMask))
        {
            return hit.point;
        }
        return curTransform.position;
    }
}
