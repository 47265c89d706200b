/*
 * The shot of an ordinary gun (GunProperty.shootSkill). AnimatorGunShowShoot calls SetInit when
 * the gun's Shoot state starts. It spends one round and casts the shot from the camera: at the
 * point PlayerGun's aim check found on a visible enemy this frame (CameraManager.isCheckShootEnemy
 * and gunShootEnemyPoint), otherwise straight ahead. A gun with shrapnelNum pellets casts that
 * many parallel rays, the first on the aim and the others spread inside the aim check's radius
 * (checkAttackRadius). Each ray hits up to throughNum enemies, nearest first, and stops at the
 * first object that is not an enemy. An enemy gets an AttackParam whose site comes from the
 * struck collider's tag; a head hit does damage times headDamage (the gun's headshot multiplier).
 * Other objects are handled as the grenade (LiudanFire) handles them, with bullet effects.
 */
using UnityEngine;

public class BulletCreat : MonoBehaviour
{
    RaycastHit[] hits;

    public void SetInit()
    {
        PlayerGun curGun = CameraManager.instance.playerGun;
        Gun_Data gunData = curGun.curGunProperty.gunData;
        curGun.SetBulletNum(false, -1);

        Transform camTf = CameraManager.instance.curTransform;
        Vector3 dir = camTf.forward;
        if (CameraManager.instance.isCheckShootEnemy)
        {
            dir = (CameraManager.instance.gunShootEnemyPoint - camTf.position).normalized;
        }
        // Table rows may hold 0 pellets or 0 through; every shot has at least one of each.
        int shrapnelNum = Mathf.Max(1, gunData.shrapnelNum);
        for (int i = 0; i < shrapnelNum; i++)
        {
            Vector3 startP = camTf.position;
            if (i > 0)
            {
                Vector2 offset = Random.insideUnitCircle * gunData.checkAttackRadius;
                startP += camTf.right * offset.x + camTf.up * offset.y;
            }
            Shoot(startP, dir, curGun.curGunProperty.curGuntype, gunData);
        }
    }

    void Shoot(Vector3 startP, Vector3 dir, GameGunType gunType, Gun_Data gunData)
    {
        // The player's own colliders and the level's trigger zones do not stop a shot.
        int layerMask = ~((int)ConstData.PlayerLayerMask | (int)ConstData.TriggerLayerMask | (int)ConstData.TalkLayerMask);
        hits = Physics.RaycastAll(startP, dir, 1000, layerMask);
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

        int throughNum = Mathf.Max(1, gunData.throughNum);
        Enemy lastEnemy = null;
        for (int i = 0; i < hits.Length && throughNum > 0; i++)
        {
            Enemy enemy = hits[i].collider.GetComponentInParent<Enemy>();
            if (enemy == null)
            {
                HitThing(hits[i], gunData);
                return;
            }
            // One enemy is hit once per ray, on the first of its colliders the ray meets.
            if (enemy == lastEnemy)
                continue;
            lastEnemy = enemy;
            HitEnemy(enemy, hits[i], gunType, gunData);
            throughNum--;
        }
    }

    void HitEnemy(Enemy enemy, RaycastHit hit, GameGunType gunType, Gun_Data gunData)
    {
        EnemySite site = GetEnemySite(hit.collider);
        AttackParam ap = new AttackParam();
        ap.SetGunI(gunType);
        ap.SetHeadShoot(site);
        ap.SetDamage(site == EnemySite.Head ? gunData.damage * gunData.headDamage : gunData.damage);
        ap.SetShieldDamage(gunData.shieldDamage);
        ap.SetHitPoint(hit.point);
        // The electric gun's skill shot starts the chain on the enemy it hits; the enemies pass
        // it on to their neighbours.
        if (GamePanel.instance.IsOpenElectricGunSkill)
        {
            enemy.IsreceiveGunSkillElec = true;
        }
        enemy.ReceiveAttack(ap);
    }

    EnemySite GetEnemySite(Collider col)
    {
        if (col.CompareTag(ConstData.HeadTag))
            return EnemySite.Head;
        if (col.CompareTag(ConstData.LeftArmTag))
            return EnemySite.LeftArm;
        if (col.CompareTag(ConstData.RightArmTag))
            return EnemySite.RightArm;
        if (col.CompareTag(ConstData.LeftLegTag))
            return EnemySite.LeftLeg;
        if (col.CompareTag(ConstData.RightLegTag))
            return EnemySite.RightLeg;
        if (col.CompareTag(ConstData.HelmetTag))
            return EnemySite.Helmet;
        return EnemySite.Body;
    }

    void HitThing(RaycastHit hit, Gun_Data gunData)
    {
        Collider obj = hit.collider;
        // The clown boss's ball and decoy box have no tag of their own.
        if (obj.GetComponentInParent<ClownEnemyBall>() != null)
        {
            obj.GetComponentInParent<ClownEnemyBall>().ReceiveAttack(gunData.damage);
        }
        else if (obj.GetComponentInParent<ClownEnemyBox>() != null)
        {
            obj.GetComponentInParent<ClownEnemyBox>().SetDead();
        }
        else if (obj.CompareTag(ConstData.GroundTag))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
        }
        else if (obj.CompareTag(ConstData.OilBoxTag))
        {
            if (obj.GetComponentInParent<OilBox>() != null)
            {
                obj.GetComponentInParent<OilBox>().ReceiveAttack(gunData.damage);
            }
            TaskManager.instence.curShotOildrumNum++;
        }
        else if (obj.CompareTag(ConstData.IronTag))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
            ResourcePool.Instance.Spawn(GameManager.instance.ironHitEffect, hit.point, Quaternion.identity);
        }
        else if (obj.CompareTag(ConstData.BarrelTag))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
            ResourcePool.Instance.Spawn(GameManager.instance.barrelHitEffect, hit.point, Quaternion.identity);
            if (obj.GetComponent<WoodenBox>() != null)
            {
                obj.GetComponent<WoodenBox>().SetDead();
            }
        }
        else if (obj.CompareTag(ConstData.BookTag))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
            ResourcePool.Instance.Spawn(GameManager.instance.bookHitEffect, hit.point, Quaternion.identity);
        }
        else if (obj.CompareTag(ConstData.GlassTag) || obj.CompareTag(ConstData.BoLiTag))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
        }
        else if (obj.CompareTag(ConstData.SceneItemTag))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
            if (obj.GetComponent<SceneItem>() != null)
            {
                obj.GetComponent<SceneItem>().SetDead();
            }
        }
        else if (obj.CompareTag(ConstData.FlyBullet))
        {
            if (obj.GetComponent<FlyBullet>() != null)
            {
                obj.GetComponent<FlyBullet>().SetDead();
            }
            TaskManager.instence.curShotVenomNum++;
        }
        else if (obj.CompareTag(ConstData.ETower))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
            obj.transform.parent.GetComponent<ElectricTower>().SetElectircActive();
        }
        else if (obj.CompareTag(ConstData.Windmill))
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bulletHoleEffect, hit.point, Quaternion.identity);
            obj.GetComponent<Windmill>().SetRotate();
        }
    }
}
