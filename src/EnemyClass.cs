/*
 * Spawn data of one enemy, handed to Enemy.SpawnInit and its overrides: level, wave, entrance state,
 * spawn and path points, and flags for attacking, key enemies, helmets and spring enemies.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyClass
{
    public int enemyLevel;
    public int curWaveI;
    public bool isAttackPlayer;
    public bool isKeyEnemy;
    public bool isHaveHelmet;
    /// <summary>
    /// Entrance: the state the enemy starts in, its variant index and, for 出场, the wait before it moves.
    /// </summary>
    public EnemyState enemyComeState;
    public int enemyComeStateI;
    public float enemyComeStateTm;
    /// <summary>
    /// Spawn point of clown enemies.
    /// </summary>
    public Transform CreatPos;
    /// <summary>
    /// Path points of clown enemies; other enemies use them as their sniper move points.
    /// </summary>
    public Transform[] clownEnemyPathPoints;
    /// <summary>
    /// Goal of a remote enemy in 普通模式 and 人质模式.
    /// </summary>
    public Transform remoteEnemyTarget;
    public bool isSpringEnemy;
    /// <summary>
    /// Path point a spring enemy starts from.
    /// </summary>
    public int pathPointI;
}
