/*
 * The loyal dog the player gets from a SceneItem of type Dog. Its Animator states drive it through
 * the AnimatorDog* behaviours: Come (arrives; at the end it picks the nearest living enemy and may
 * run), then it runs to that enemy and taunts it (Provaction: bites once, SetDamageToEnemy, then
 * attacks), Attack (its attack object Attacks[0] hits the enemy too), then Dead (it leaves the
 * level). SetAnimation sets the Animator's int parameter "StateI" to the DogState.
 */
using System;
using UnityEngine;

public class GoodDog : RoleBase
{
    public enum DogState
    {
        Come,
        Attack,
        Provaction,
        Dead
    }

    [NonSerialized]
    public DogState curDogState;
    [NonSerialized]
    public bool isCanMoveToTarget;
    /// <summary>
    /// 要咬的敌人
    /// </summary>
    [NonSerialized]
    public Enemy target;
    public Animator animator;
    public float moveSpeed;
    /// <summary>
    /// Distance to the target at which the dog stops and taunts.
    /// </summary>
    public float attackDistance;
    public float damage;

    bool isDamageToEnemy;

    void Awake()
    {
        curTransform = transform;
    }

    void Update()
    {
        if (curDogState != DogState.Come || !isCanMoveToTarget || target == null)
            return;
        Vector3 goal = new Vector3(target.curTransform.position.x, curTransform.position.y, target.curTransform.position.z);
        curTransform.LookAt(goal);
        curTransform.position = Vector3.MoveTowards(curTransform.position, goal, moveSpeed * Time.deltaTime);
        if (Vector3.Distance(curTransform.position, goal) <= attackDistance)
        {
            isCanMoveToTarget = false;
            SetAnimation(DogState.Provaction);
        }
    }

    /// <summary>
    /// 找最近的活着的敌人
    /// </summary>
    public void GetTarget()
    {
        target = null;
        float minDis = float.MaxValue;
        for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
        {
            Enemy enemy = LevelManager.instance.LevelEnemys[i];
            float dis = Vector3.Distance(enemy.curTransform.position, curTransform.position);
            if (!enemy.isWillDead && dis < minDis)
            {
                minDis = dis;
                target = enemy;
            }
        }
    }

    public void SetAnimation(DogState state)
    {
        animator.SetInteger("StateI", (int)state);
    }

    public void SetDamageToEnemy()
    {
        if (!isDamageToEnemy)
        {
            isDamageToEnemy = true;
            if (target != null)
            {
                AttackParam ap = new AttackParam();
                ap.damage = damage;
                ap.enemySite = EnemySite.Body;
                ap.hitPoint = target.headPoint.position;
                target.ReceiveAttack(ap);
            }
        }
        SetAnimation(DogState.Attack);
    }

    public void SetDead()
    {
        if (!isDead)
        {
            isDead = true;
            Destroy(gameObject);
        }
    }
}
