/*
 * Each time the object is enabled, it plays the explosion sound and damages every non-null level
 * enemy within DataManager.Instance.Liudan_DamageRadiums. The damage uses the current gun's damage
 * and shield values and is tagged as GameGunType.散弹枪.
 */
using UnityEngine;

public class Liudan_Radiums : MonoBehaviour
{
    void OnEnable()
    {
        SetEnemyHurt();
    }

    void SetEnemyHurt()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.liudanBoom);
        int enemiesCont = LevelManager.instance.LevelEnemys.Count;
        // Walking the list from the end keeps the lower indices valid if the list shrinks during
        // the loop.
        for (int i = enemiesCont -1;i>=0; i--)
        {
            if (LevelManager.instance.LevelEnemys[i] != null)
            {
                AttackParam attackParam = new AttackParam();
                attackParam.damage = CameraManager.instance.playerGun.curGunProperty.gunData.damage;
                attackParam.shieldDamage = CameraManager.instance.playerGun.curGunProperty.gunData.shieldDamage;
                attackParam.enemySite = EnemySite.Body;
                attackParam.hitPoint = transform.position;
                attackParam.gunType = GameGunType.散弹枪;

                // The check uses strict less-than, so an enemy exactly at the radius is not hit.
                if (Vector3.Distance(LevelManager.instance.LevelEnemys[i].transform.position, transform.position) < DataManager.Instance.Liudan_DamageRadiums)
                {
                    LevelManager.instance.LevelEnemys[i].ReceiveAttack(attackParam);
                }
            }
        }
    }
}
