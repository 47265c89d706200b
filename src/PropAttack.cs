/*
 * Two parameter objects that carry one hit to its target: PropAttackParam for props and
 * AttackParam for guns. Callers build one, fill it through the setters, which only assign fields,
 * and pass it on. The constructors start from a hit with no damage on the body.
 */
using UnityEngine;

public class PropAttackParam
{
   
    public PropType _propType;
    public float _damage;
    public float _shieldDamage;
    public EnemySite enemySite;


    public PropAttackParam()
    {
        _propType = PropType.NULL;
        _damage = 0;
        _shieldDamage = 0;
        enemySite = EnemySite.Body;
    }

    public void SetPropType(PropType proptype)
    {
        _propType = proptype;
    }

    public void SetDamage(float damage)
    {
        _damage = damage;
    }

    public void SetShieldDamage(float damage)
    {
        _shieldDamage = damage;
    }

    /// <summary>
    /// Despite its name it stores any EnemySite, not only a head hit.
    /// </summary>
    public void SetHeadShoot(EnemySite Site)
    {
        enemySite = Site;
    }
}

public class AttackParam
{

    public GameGunType gunType;
    public int hitCnt;
    public float damage;
    public float shieldDamage;
    public EnemySite enemySite;
    public Vector3 hitPoint;
    public float showInterval;

    public bool isSpecialDead;

    /// <summary>
    /// Starts as a body hit with GameGunType.普通手枪, zero damage, zero hits, hit point at the origin
    /// and no special death. Any field that no setter touches keeps these values.
    /// </summary>
    public AttackParam()
    {
        gunType = GameGunType.普通手枪;
        damage = 0;
        shieldDamage = 0;
        hitCnt = 0;
        enemySite = EnemySite.Body;
        hitPoint = Vector3.zero;
        showInterval = 0;
        isSpecialDead = false;
    }

    public void SetGunI(GameGunType type)
    {
        gunType = type;
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }

    public void SetShieldDamage(float damage)
    {
        this.shieldDamage = damage;
    }

    public void SetHeadShoot(EnemySite Site)
    {
        enemySite = Site;
    }

    public void SetHitPoint(Vector3 point)
    {
        hitPoint = point;
    }

    public void SetShowInterval(float tm)
    {
        showInterval = tm;
    }

    public void SetHitCnt(int cnt)
    {
        hitCnt = cnt;
    }

    public void SetSpecialDead(bool isT)
    {
        isSpecialDead = isT;
    }
}
