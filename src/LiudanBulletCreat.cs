/*
 * The shot of the grenade launcher. It sits beside the gun's BulletCreat (GunProperty.shootSkill),
 * and AnimationLiudanGunShowShoot calls CreatBullet when the Shoot state starts: it spends one
 * round and launches a grenade from this object's position. The grenade (bulletPre, a LiudanFire
 * with a Rigidbody and a trigger collider) throws itself along the camera's facing and explodes
 * where it lands.
 */
using UnityEngine;

public class LiudanBulletCreat : MonoBehaviour
{
    public GameObject bulletPre;

    public void CreatBullet()
    {
        CameraManager.instance.playerGun.SetBulletNum(false, -1);
        Instantiate(bulletPre, transform.position, transform.rotation);
    }
}
