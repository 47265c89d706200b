/*
 * Adds boss tuning values and timers to Enemy. Spawning registers the boss with the player, sets
 * lastHurtHp to full HP and builds hpSegment, the HP thresholds whose crossing starts a hurt
 * reaction in subclasses. The cur* fields hold the running countdowns for the attack and hurt
 * phases. PlayerSetEnemyStop is an empty hook for subclasses to override.
 */
using UnityEngine;

/// <summary>
/// Boss敌人脚本片段
/// </summary>
public class BossEnemy : Enemy
{
    public float attackStayTm;
    public float attackProvactionWaitTm;
    public float setPlayerHurtStayTm;
    public float hurtStayTm;
    public float hurtProvactionWaitTm;

    protected float curAttackStayTm;
    protected float curAttackProvactionWaitTm;
    protected float curHurtStayTm;
    protected float curhurtProvactionWaitTm;
    public float shieldAddSpeed;
    public float violentSpeedAdd;
    public float voilentHurtTmReduce;
    public float violentDamageAdd;
    [Range(0, 1)]
    public float hpDropHurt;
    [Range(0, 1)]
    public float violentHp;

    public bool isVoilent;
    public float lastHurtHp;
    public float[] hpSegment;

    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        Player.instance.curBoss = this;

        lastHurtHp = HP;

        SetHpSegment();
    }

    /// <summary>
    /// 根据想要的受伤等级, 将血量分割成多段
    /// </summary>
    void SetHpSegment()
    {
        // For example, hpDropHurt 0.25 gives 4 thresholds at 75%, 50%, 25% and 0% of HP. The int
        // cast truncates, so 0.3 gives 3 thresholds at 70%, 40% and 10%.
        int hurtNum = (int)(1 / hpDropHurt);
        hpSegment = new float[hurtNum];
        for (int i = 0; i < hurtNum; i++)
        {
            hpSegment[i] = HP * (1 - hpDropHurt * (i + 1));
        }
    }

    public virtual void PlayerSetEnemyStop()
    {
    }
}
