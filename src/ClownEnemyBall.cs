/*
 * A homing projectile tied to a ClownEnemy that flies straight at the player each frame and hurts
 * the player on contact. It has its own hit points, taken as a share of the enemy's maximum HP.
 * Either outcome, contact or destruction, deactivates the ball and moves the owning enemy to a new
 * state.
 */
using UnityEngine;

public class ClownEnemyBall : MonoBehaviour
{
    public GameObject destroyEffect;
    public Transform redBody;
    private Transform curTransform;
    public float moveSpeed;
    private ClownEnemy curEnemy;
    private float curHp;
    public float hpPercent;

    private void Awake()
    {
        curTransform = transform;
    }

    public void SetInit(ClownEnemy enemy)
    {
        curEnemy = enemy;
        // SetInit must run before any hit arrives; e.g. enemy HP 1000 and hpPercent 0.2 give the
        // ball 200 hit points.
        curHp = curEnemy.HP * hpPercent;
    }
    private void OnEnable()
    {
        curTransform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - curTransform.position);
    }

    private void Update()
    {

        Vector3 dir = (Player.instance.curTransform.position - curTransform.position).normalized;
        curTransform.Translate(dir * moveSpeed * Time.deltaTime, Space.World);

        // Contact means the distance fits within one frame's step. It costs the player 40% of
        // their HP and returns the enemy to 跑步.
        if (curHp > 0 && Vector3.Distance(Player.instance.curTransform.position, curTransform.position) <= moveSpeed * Time.deltaTime)
        {
            gameObject.SetActive(false);
            curEnemy.ChangerEnemyState(EnemyState.跑步);
            AttackParam ap = new AttackParam();
            ap.damage = Player.instance.HP * 0.4f;
            ap.enemySite = EnemySite.Body;
            ap.hitPoint = Vector3.zero;
            Player.instance.ReceiveAttack(ap);
        }
    }

    public void ReceiveAttack(float damage)
    {
        curHp -= damage;
        // Destroying the ball sends the enemy into 受伤 with curHurtI 1; a ball that survives the
        // hit just shows redBody.
        if (curHp <= 0)
        {
            gameObject.SetActive(false);
            curEnemy.curHurtI = 1;
            curEnemy.ChangerEnemyState(EnemyState.受伤);
            if (destroyEffect != null)
                ResourcePool.Instance.Spawn(destroyEffect, curTransform.position, Quaternion.identity);
            SoundManager.self.SetEffectAC(SoundManager.self.oilBoxDeadAudioClip);

        }
        else
        {
            redBody.gameObject.SetActive(true);
        }
    }

}
