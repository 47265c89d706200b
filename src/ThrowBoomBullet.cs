/*
 * A skill bomb thrown by hand: PlayerGun.throwBullet (the grenade of the shotgun and grenade
 * launcher skill, gun index 101) and PlayerGun.iceCreatBullet (the ice bomb of the machine gun
 * skill, gun index 100). PlayerGun.SwitchGun activates it in place of a gun model. On activation
 * it throws bulletPre from its position (for the grenade, a LiudanFire that flies along the
 * camera's facing and explodes where it lands); the ice bomb also freezes the level through
 * GamePanel.SetIceSkill. On the next frame the gun held before the skill is drawn again, keeping
 * its rounds, and this object hides itself. Both objects must start inactive.
 */
using System.Collections;
using UnityEngine;

public class ThrowBoomBullet : MonoBehaviour
{
    public GameObject bulletPre;

    void OnEnable()
    {
        Instantiate(bulletPre, transform.position, transform.rotation);
        if (CameraManager.instance.playerGun.iceCreatBullet == this)
        {
            GamePanel.instance.SetIceSkill();
        }
        StartCoroutine(SetThrowOver());
    }

    IEnumerator SetThrowOver()
    {
        // Waits a frame: SwitchGun activates this object before it clears its own gun.
        yield return null;
        PlayerGun curGun = CameraManager.instance.playerGun;
        curGun.StartSwitch(curGun.oldGunI, true, false);
        gameObject.SetActive(false);
    }
}
