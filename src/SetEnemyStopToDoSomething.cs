/*
 * When an enemy enters this trigger, it is forced into enemyState using enemyComeStateI. Its
 * movement is halted and its invincibility cleared.
 */
using UnityEngine;

public class SetEnemyStopToDoSomething : MonoBehaviour {

    public EnemyState enemyState;

    [VisibilityWithEnum("enemyState", true, (int)EnemyState.出场)]
    public int enemyComeStateI;

    bool isOntrigger = false;
    void OnTriggerEnter(Collider other) {
        if (!isOntrigger)
        {
            if (other.GetComponent<Enemy>() != null)
            {
                Enemy enemy = other.GetComponent<Enemy>();
                // Enemies that are already in the target state or already dying are left alone.
                if (enemy.curState != enemyState && !enemy.isWillDead)
                {
                    enemy.isStopToDoSomething = true;
                    // The index is set before the state change, so it is in place when
                    // ChangerEnemyState runs.
                    enemy.curComeStateI = enemyComeStateI;
                    enemy.ChangerEnemyState(enemyState);
                    enemy.SetEnemyStop(true);
                    enemy.isInvincible = false;
                }
            }
        }
    }


}
