/*
 * An explosive oil barrel of the level scene. Shots lower its hp (LiudanFire passes the gun's
 * damage); at zero it explodes: the destroy effect and sounds play, every living enemy within
 * boomRadius takes boomDamage, and the barrel is gone.
 */
using UnityEngine;

public class OilBox : MonoBehaviour
{
    public int hp;
    public float boomRadius;
    public float boomDamage;

    public void ReceiveAttack(int damage)
    {
        hp -= damage;
        if (hp > 0)
            return;
        ResourcePool.Instance.Spawn(GameManager.instance.oilBoxDestroyEffect, transform.position, Quaternion.identity);
        SoundManager.self.SetEffectAC(SoundManager.self.oilBoxDeadAudioClip);
        SoundManager.self.SetPlayPlayerSpeak(SoundManager.self.oilBoxDeadPlayerAc);
        for (int i = LevelManager.instance.LevelEnemys.Count - 1; i >= 0; i--)
        {
            Enemy enemy = LevelManager.instance.LevelEnemys[i];
            if (Vector3.Distance(enemy.curTransform.position, transform.position) < boomRadius)
            {
                AttackParam ap = new AttackParam();
                ap.damage = boomDamage;
                ap.enemySite = EnemySite.Body;
                ap.hitPoint = enemy.curTransform.position;
                enemy.ReceiveAttack(ap);
            }
        }
        gameObject.SetActive(false);
    }
}
