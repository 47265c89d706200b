/*
 * A box left behind when a clown hides. It faces the player when enabled. When SetDead is called,
 * it bursts into one FlyBullet per creation point, each carrying the stored damage, and then
 * deactivates.
 */
using UnityEngine;

public class ClownEnemyBox : MonoBehaviour
{
    public GameObject clownEnemySowrd;
    public GameObject destroyEffect;
    public Transform[] creatPoints;
    public float damage;


    private void OnEnable()
    {
        transform.rotation = Quaternion.LookRotation(Player.instance.curTransform.position - transform.position);
        // Keeps only the yaw so the box stays upright.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    public void SetDead()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.xiaochouBoxHit);

        for (int i = 0; i < creatPoints.Length; i++)
        {
            Transform clownEnemySowrdTf = ResourcePool.Instance.Spawn(clownEnemySowrd, creatPoints[i].position, Quaternion.identity);
            clownEnemySowrdTf.GetComponent<FlyBullet>().damage = damage;
        }

        if (destroyEffect != null)
            ResourcePool.Instance.Spawn(destroyEffect, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
    }
}
