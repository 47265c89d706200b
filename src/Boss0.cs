/*
 * Runs a boss's per-frame cycle on top of BossEnemy. When the player comes within attackRadius
 * while the boss is moving, the boss stops and attacks. It then counts down attack and hurt
 * phases, taunting from idle and refilling its shield along the way, and ends each phase once its
 * timer is out and the boss is back in idle. Hits go through ReceiveAttack, which ends in death
 * or, when HP crosses an hpSegment threshold, starts an invincible hurt phase. stopBeforeState
 * carries the state to return to, and isStopDoAttack and isInHurt record which phase is running.
 */
using UnityEngine;

/// <summary>
/// Boss0逻辑
/// </summary>
public class Boss0 : BossEnemy
{
    /// <summary>
    /// Time of the last shield top-up; SetAddShield compares Time.time with it so that the shield
    /// grows at most once per second.
    /// </summary>
    private float lastShieldTm;

    void Update()
    {
        CheckCanMove();
        CheckAttackTm();
        CheckHurtTm();

        // Refreshed every frame from animator layer 0.
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
    }

    /// <summary>
    /// 检查boss是否可以开始攻击
    /// </summary>
    void CheckCanMove()
    {
        if (Vector3.Distance(curTransform.position, Player.instance.curTransform.position) < attackRadius
           && curRoleMoveState == RoleMoveState.Move)
        {
            SetBossAttack();
        }
    }

    /// <summary>
    /// 设置boss开始攻击
    /// </summary>
    void SetBossAttack()
    {
        // While this flag is set, a hurt that interrupts the attack keeps the stopBeforeState
        // saved here instead of overwriting it.
        isStopDoAttack = true;
        if (!isStopDoEvent)
        {
            SetRoleStopMove(RoleMoveState.Stop);
        }
        stopBeforeState = curState;
        ChangerEnemyState(EnemyState.攻击);
    }

    /// <summary>
    /// 设置boss攻击结束
    /// </summary>
    void SetBossAttackOver()
    {
        isStopDoAttack = false;
        if (!isStopDoEvent)
        {
            // While a hurt phase is running, resuming movement and restoring the state are left to
            // SetBossHurtOver.
            if (!isInHurt)
            {
                SetRoleStopMove(RoleMoveState.Move);
                ChangerEnemyState(stopBeforeState);
            }
        }else
        {
            ChangerEnemyState(stopBeforeState);
        }
        isInvincible = false;
    }

    /// <summary>
    /// 设置boss开始受伤
    /// </summary>
    void SetBossHurt()
    {
        // Violent mode scales the hurt time; for example, hurtStayTm 4 with voilentHurtTmReduce
        // 0.5 gives 2 seconds.
        curHurtStayTm = isVoilent ? hurtStayTm * voilentHurtTmReduce : hurtStayTm;
        isInHurt = true;

        // A hurt that interrupts an attack finds stopBeforeState already holding the pre-attack
        // state and the boss already stopped, so only the attack flag is cleared.
        if (isStopDoAttack)
        {
            isStopDoAttack = false;
        }
        else
        {
            stopBeforeState = curState;
            if (!isStopDoEvent)
            {
                SetRoleStopMove(RoleMoveState.Stop);
            }
        }
        ChangerEnemyState(EnemyState.受伤);
        // Stays invincible until SetBossHurtOver clears it.
        isInvincible = true;
    }

    /// <summary>
    /// boss受伤即将结束
    /// </summary>
    void SetBossHurtOver()
    {
        isInHurt = false;
        if (!isStopDoEvent)
        {
            SetRoleStopMove(RoleMoveState.Move);
        }
        ChangerEnemyState(stopBeforeState);
        isInvincible = false;
    }

    /// <summary>
    /// 检查boss攻击时间
    /// </summary>
    void CheckAttackTm()
    {
        // Once the timer has run out, the phase ends only when the boss is stopped, idle and still
        // in an attack phase; until then this returns every frame.
        if (curAttackStayTm <= 0)
        {
            if (curRoleMoveState == RoleMoveState.Stop && curState == EnemyState.待机 && isStopDoAttack)
            {
                SetBossAttackOver();
            }
            return;
        }
        curAttackStayTm -= Time.deltaTime;

        // Taunts only from idle. While the boss is in another state the wait stays at or below
        // zero, so the taunt starts on the first idle frame and the wait is then reloaded.
        if (curAttackProvactionWaitTm <= 0)
        {
            if (curState == EnemyState.待机)
            {
                curAttackProvactionWaitTm = attackProvactionWaitTm;
                ChangerEnemyState(EnemyState.挑衅);
            }
        }
        else
        {
            curAttackProvactionWaitTm -= Time.deltaTime;
        }
        SetAddShield();
    }

    /// <summary>
    /// 检查boss受伤时间
    /// </summary>
    void CheckHurtTm()
    {
        // Mirrors CheckAttackTm for the hurt phase; curHurtStayTm is set in SetBossHurt.
        if (curHurtStayTm <= 0)
        {
            if (curRoleMoveState == RoleMoveState.Stop && isInHurt && curState == EnemyState.待机)
            {
                SetBossHurtOver();
            }
            return;
        }
        curHurtStayTm -= Time.deltaTime;

        if (curhurtProvactionWaitTm <= 0)
        {
            if (curState == EnemyState.待机)
            {
                curhurtProvactionWaitTm = hurtProvactionWaitTm;
                ChangerEnemyState(EnemyState.挑衅);
            }
        }
        else
        {
            curhurtProvactionWaitTm -= Time.deltaTime;
        }
        SetAddShield();
    }

    /// <summary>
    /// 当受到攻击时
    /// </summary>
    /// <param name="ap"></param>
    public override void ReceiveAttack(AttackParam ap)
    {
        // Hits are ignored while the boss is dead, invincible or still in its entrance.
        if (isDead || isInvincible || curState == EnemyState.出场)
        {
            return;
        }
        //先检查死亡
        if (!isWillDead)
        {
            ReduceHp(ap);
            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                SetDeadType(ap);
            }
            else if (ChcekChangeHurt() && curState != EnemyState.死亡)
            {
                // Moving lastHurtHp down to the current HP keeps the same threshold from
                // triggering again.
                lastHurtHp = curHp;
                SetHurtType();
            }

            Singleton<UIManager>.mInstance.panelGame.SetCrossPointActive(true);
        }


        base.ReceiveAttack(ap);
    }

    /// <summary>
    /// 设置受伤类型
    /// </summary>
    void SetHurtType()
    {
        curHurtI = 0;
        SetBossHurt();
    }

    /// <summary>
    /// 设置死亡方式
    /// </summary>
    /// <param name="ap"></param>
    void SetDeadType(AttackParam ap)
    {
        //死亡
        curDeadI = 0;
        ChangerEnemyState(EnemyState.死亡);
    }

    /// <summary>
    /// 设置角色的硬直时间
    /// </summary>
    public override void PlayerSetEnemyStop()
    {
        // Starts the attack phase countdown and taunt wait that CheckAttackTm drives;
        // invincibility is cleared by SetBossAttackOver.
        isInvincible = true;
        curAttackStayTm = attackStayTm;
        curAttackProvactionWaitTm = attackProvactionWaitTm;

        Player.instance.SetPlayerHurtStop(setPlayerHurtStayTm);
    }
    
    /// <summary>
    /// 检查是否改变状态
    /// </summary>
    bool ChcekChangeHurt()
    {
        // Returns true when this hit took HP from above a threshold to at or below it. For
        // example, with segments 750, 500 and 250, lastHurtHp 800 and curHp 700 cross 750.
        for (int i = 0; i < hpSegment.Length; i++)
        {
            if (lastHurtHp > hpSegment[i] && curHp <= hpSegment[i])
            {
                return true;
            }
        }
        return false;
    }

    void SetAddShield()
    {
        //每秒钟加shield
        if (Time.time - lastShieldTm >= 1)
        {
            // Adds ShieldNum * shieldAddSpeed per tick and caps the result at ShieldNum; for
            // example, ShieldNum 100 with speed 0.2 refills an empty shield in five ticks, one
            // second apart.
            if (curShieldNum <= ShieldNum)
            {
                curShieldNum += ShieldNum * shieldAddSpeed;
                if(curShieldNum>= ShieldNum)
                {
                    curShieldNum = ShieldNum;
                }
            }
            lastShieldTm = Time.time;
        }
    }
}
