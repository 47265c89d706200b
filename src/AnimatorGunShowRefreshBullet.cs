/*
 * Reloads one round per play of the RefreshBullet clip. It plays the reload sound on entry and
 * counts finished plays in curBulletReloadNum until bulletReloadNum is reached.
 */
using UnityEngine;
public class AnimatorGunShowRefreshBullet : StateMachineBehaviour
{
    PlayerGun curGun;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.refreshBulletAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.refreshBulletAudioClip);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1f)
        {
            curGun.curBulletReloadNum++;
            // Example: bulletReloadNum 3 with the count at 0. Plays one and two each add one round
            // and restart the clip; the third calls SetBulletNum(true, 0) and moves to ShootReady
            // or Idle.
            if (curGun.curBulletReloadNum >= curGun.curGunProperty.bulletReloadNum)
            {
                CameraManager.instance.playerGun.SetBulletNum(true, 0);
                if (curGun.curGunProperty.isHaveShootReady)
                {
                    curGun.SetAnimation(GunState.ShootReady, false);
                }
                else
                {
                    curGun.SetAnimation(GunState.Idle, false);
                }
            }
            else
            {
                CameraManager.instance.playerGun.SetBulletNum(false, 1);
                // Restarting at time 0 resets normalizedTime, so the end check fires again only
                // after the next full play.
                animator.Play("RefreshBullet", -1, 0);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
