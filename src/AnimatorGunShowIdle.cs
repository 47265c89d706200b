/*
 * Refills the gun's rounds over time while it idles. On entry it checks whether a reload is needed
 * and sets both charge timers. After the addInterValTm delay, each update adds automaticAdd rounds
 * once per addSpeedTm.
 */
using UnityEngine;

public class AnimatorGunShowIdle : StateMachineBehaviour
{
    PlayerGun curGun;//当前的枪
    private float automaticChargeTm;//自动充能计时
    private float startChargeTm;//开始充能计时
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        automaticChargeTm = Time.time;
        startChargeTm = Time.time + curGun.curGunProperty.addInterValTm;

        curGun.CheckIsRefreshBullet();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (curGun.curGunProperty.isAutomaticCharge)
        {
            if (Time.time > startChargeTm)
            {
                // Example: addInterValTm 2, addSpeedTm 0.5, entry at t=10. The first add happens
                // on the first frame after t=12, because 2 seconds have already passed since the
                // timer was set; after that it repeats every 0.5 s.
                if (Time.time - automaticChargeTm >= curGun.curGunProperty.addSpeedTm)
                {
                    CameraManager.instance.playerGun.SetBulletNum(false, curGun.curGunProperty.automaticAdd);
                    automaticChargeTm = Time.time;
                }
            }
        }
    }
}
