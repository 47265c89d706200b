/*
 * Short-lived enemy spawned by CreatMouseZombie. It counts showTm down each frame, and at zero it
 * removes itself from the level's enemy list and destroys its GameObject. SpawnInit starts it in
 * the idle state. ReceiveAttack reduces health until it reaches zero, then switches to the death
 * state and passes every hit on to the base Enemy.
 */
using UnityEngine;

public class MouseZombie : Enemy {
    public float showTm;
    // Use this for initialization
    void Start () {
       
    }

    // Update is called once per frame
    void Update()
    {

        // A showTm that is zero or negative at spawn removes the zombie on its first Update.
        if (showTm <= 0)
        {
            LevelManager.instance.RefeshEnemyList(false, this);
            Destroy(gameObject);
        }
        else
        {
            showTm -= Time.deltaTime;
        }
    }
    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        curIdleI = 1;
        ChangerEnemyState(EnemyState.待机);

    }
    public override void ReceiveAttack(AttackParam ap)
    {
        if (isDead)       //已经死亡
        {
            return;
        }
        if (!isWillDead)      //是否要要死亡
        {
            ReduceHp(ap);
            if (curHp <= 0)
            {
                curHp = 0;
                // isWillDead latches, so later hits skip ReduceHp and cannot retrigger the death
                // state.
                isWillDead = true;

                SetDeadType(ap);
            }
            else
            {
                if (curState == EnemyState.死亡 || curState == EnemyState.销毁 || curState == EnemyState.翻滚)
                {
                    print("不能切受伤");
                }
            }
            Singleton<UIManager>.mInstance.panelGame.SetCrossPointActive(true);
        }

        // The base handler runs for every hit, including ones after death is decided; only isDead
        // returns early.
        base.ReceiveAttack(ap);
    }

    void SetDeadType(AttackParam ap)
    {
        curDeadI = 0;
        ChangerEnemyState(EnemyState.死亡);
    }
}
