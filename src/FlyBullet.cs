/*
 * A pooled projectile that, on enable, fixes a target point (the camera in CombatMode.普通模式, the
 * hostage in CombatMode.人质模式) and flies toward it frame by frame in a coroutine. Within 0.5 units
 * of the target it damages the player or hostage and calls SetDead. SetDead runs only once because
 * of the isDead guard, and the flight loop stops as soon as isDead is set, so an outside call also
 * ends the flight. After that the object either deactivates at once or, when isClownSword is set,
 * arcs off sideways before deactivating.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class FlyBullet : MonoBehaviour  
{
    bool isMove = true;
    Transform curTransform;
    [System.NonSerialized]
    public bool isDead;//判断是否已经设置为消失
    public GameObject deadEffectObj;
    public bool isClownSword;

    float DistanceToTarget;
    public float MoveSpeed;

    [VisibilityWithBool("isClownSword", true)]
    public float MoveDistanceY;
    [VisibilityWithBool("isClownSword", true)]
    public float MoveTm;
    [VisibilityWithBool("isClownSword", true)]
    public float moveHighTmPercent;

    public float damage;
    //目标
    Vector3 tarPos;

    void Aawake()
    {
        curTransform = transform;
    }
    void OnEnable()
    {
        isDead = false;

        isMove = true;
        // The target is read only here and does not follow the camera or hostage during the
        // flight. In any other mode tarPos keeps its previous value.
        if (LevelManager.instance.curCombatMode == CombatMode.普通模式)
            tarPos = CameraManager.instance.curTransform.position;
        else if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
        {
            tarPos = Hostage.Instance.curTransform.position;
        }
        curTransform = transform;
        // This is the starting distance, used as the 100% reference for the pitch offset in Shoot.
        DistanceToTarget = Vector3.Distance(curTransform.position, tarPos);
        StartCoroutine(Shoot());
    }
    /// <summary>
    /// 刀飞向
    /// </summary>
    /// <returns></returns>
    IEnumerator Shoot()
    {
        while (isMove && !isDead)
        {
            Vector3 targetPos = tarPos;
            curTransform.LookAt(targetPos);
            // The pitch is 10 degrees times the fraction of the distance still left, capped at 1.
            // Example: starting 20 units away with 10 left gives 0.5 × 10 = 5, applied as a −5
            // degree X rotation that lifts the nose; it shrinks toward 0 on arrival.
            float angle = Mathf.Min(1, Vector3.Distance(curTransform.position, targetPos) / DistanceToTarget) * 10;
            curTransform.rotation = curTransform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);  //面朝的方向
            float currentDist = Vector3.Distance(curTransform.position, tarPos);
            if (currentDist < 0.5f)//到达目的地
            {
                // The step below still runs this frame; the loop then exits at its next check.
                isMove = false;
                if (!isDead)
                {
                    //伤害玩家
                    SetDamageToPlayer();
                }
            }
            // Capping the step at the remaining distance keeps the projectile from passing the
            // target at high speed or on a long frame.
            curTransform.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, currentDist));
            yield return null;

        }
    }

    void SetDamageToPlayer()
    {
        AttackParam attackParam = new AttackParam();
        attackParam.damage = damage;
        attackParam.enemySite = EnemySite.Body;
        attackParam.hitPoint = Vector3.zero;
        if (LevelManager.instance.curCombatMode == CombatMode.普通模式)
        {
            Player.instance.ReceiveAttack(attackParam);
        }
        else if (LevelManager.instance.curCombatMode == CombatMode.人质模式)
        {
            Hostage.Instance.ReceiveAttack(attackParam);
        }
        //特效
        SetDead();
    }

    public void SetDead()
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        if (deadEffectObj != null)
        {
            ResourcePool.Instance.Spawn(deadEffectObj, curTransform.position, Quaternion.identity);
        }
        // This stops any tweens still running on the transform before the death path starts new
        // ones.
        curTransform.DOKill();

        if (isClownSword)
        {
            // The integer overloads give a sideways distance of 3, 4 or 5 and an even left or
            // right choice. For example, rz = 4 going left puts tarPos 4 units along −right.
            float rz = Random.Range(3, 6);
            float leftOrRight = Random.Range(0, 100) < 50 ? -1 : 1;
            tarPos = curTransform.position + curTransform.right * rz * leftOrRight;
            DistanceToTarget = Vector3.Distance(curTransform.position, tarPos);
            DeadPathMove();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void DeadPathMove()
    {
        // The Y motion rises by MoveDistanceY and then falls to tarPos.y; the two phases add up to
        // MoveTm only when moveHighTmPercent is between 0 and 1. Example: MoveTm 1 and percent 0.3
        // give 0.3 s up and 0.7 s down.
        curTransform.DOMoveY(curTransform.position.y + MoveDistanceY, MoveTm * moveHighTmPercent).SetEase(Ease.OutQuad).OnComplete(
            () =>
            {
                curTransform.DOMoveY(tarPos.y, MoveTm * (1f - moveHighTmPercent)).SetEase(Ease.InQuad);
            }
            );
        curTransform.DOMoveX(tarPos.x, MoveTm).SetEase(Ease.Linear);
        // X and Z move linearly over the full MoveTm, and the end of the Z tween is what
        // deactivates the object.
        curTransform.DOMoveZ(tarPos.z, MoveTm).SetEase(Ease.Linear).OnComplete(
              () =>
              {
                  gameObject.SetActive(false);
              }
            );

    }



}
