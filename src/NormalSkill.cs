/*
 * One attack or skill object of a role (RoleBase.Attacks / Skills). The role's animation states
 * switch it on for the attack and off afterwards (AnimationEnemyAttack, AnimationEnemySkill,
 * AnimationClownEnemyAttack, AnimatorDogAttack). Each time it is switched on it hits what its
 * owner attacks, for damagePercent of the owner's attack: an enemy hits the hostage in 人质模式 and
 * the player otherwise (enemies do not attack in 闹铃炸弹 levels), the good dog hits its target
 * enemy. Attacks whose harm comes from the bullets they spawn (ShowSkillEffect -> FlyBullet) set
 * damagePercent to 0.
 */
using UnityEngine;

public class NormalSkill : MonoBehaviour
{
    public float damagePercent = 1;

    RoleBase owner;

    void Awake()
    {
        owner = GetComponentInParent<RoleBase>();
    }

    void OnEnable()
    {
        if (damagePercent <= 0 || owner.isDead)
            return;
        AttackParam ap = new AttackParam();
        ap.enemySite = EnemySite.Body;
        Enemy enemy = owner as Enemy;
        if (enemy != null)
        {
            ap.damage = ConfigData.Instance().enemyConfigdata[(int)enemy.curMonsterId][enemy.level].atk * damagePercent;
            ap.hitPoint = Vector3.zero;
            if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
            {
                Hostage.Instance.ReceiveAttack(ap);
            }
            else
            {
                Player.instance.ReceiveAttack(ap);
            }
            return;
        }
        GoodDog dog = owner as GoodDog;
        if (dog != null && dog.target != null)
        {
            ap.damage = dog.damage * damagePercent;
            ap.hitPoint = dog.target.headPoint.position;
            dog.target.ReceiveAttack(ap);
        }
    }
}
