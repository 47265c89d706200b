/*
 * Drives one shot of a gun whose shoot skill carries a LiudanBulletCreat. On entry it spawns the
 * bullet, restarts the fire-interval timer, and plays the shot sound and camera recoil. While the
 * clip runs, it shows an aim point whenever the camera's player gun is in the Shoot state. At the
 * clip's end it returns the gun to Idle, re-enables clicks on GamePanel, and switches the aim
 * point back if this shot changed it.
 */
using UnityEngine;

public class AnimationLiudanGunShowShoot : StateMachineBehaviour
{
    PlayerGun curGun;
    LiudanBulletCreat curSkill;
    /// <summary>
    /// Set while an aim point from the shooting phase is showing, so that the end of the clip calls
    /// ShowAimPoint(2) only once.
    /// </summary>
    private bool isClic;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.shootSkill != null)
        {
            curSkill = curGun.curGunProperty.shootSkill.gameObject.GetComponent<LiudanBulletCreat>();
            curSkill.CreatBullet();
        }
        curGun.curFireIntervalTm = curGun.curGunProperty.fireInterValTm;
        if (curGun.curGunProperty.shootAudioClip != null)
        {
            SoundManager.self.SetPlaySpeakAC(curGun.curGunProperty.shootAudioClip);
        }
        if (curGun.curGunProperty.curGuntype == GameGunType.步枪 || curGun.curGunProperty.curGuntype == GameGunType.散弹枪 || curGun.curGunProperty.curGuntype == GameGunType.榴弹枪)
        {
            CameraManager.instance.mainCameraTf.GetComponent<Animator>().Play("GunShoot", -1, 0);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // From 40% of the clip onward, a 步枪 with no rounds left leaves the near view through
        // ChangeView(2).
        if (stateInfo.normalizedTime >= 0.4 && curGun.curBulletNum <= 0 && curGun.curGunProperty.curGuntype == GameGunType.步枪)
        {
            if (CameraManager.instance.isViewNear)
            {
                CameraManager.instance.ChangeView(2);
            }
        }
        if (stateInfo.normalizedTime >= 1f)
        {
            curGun.SetAnimation(GunState.Idle, false);
            GamePanel.instance.isClick = true;
            if (CameraManager.instance.playerGun.curGunStateType != GunState.Shoot)
            {
                if (isClic)
                {
                    isClic = false;
                    GamePanel.instance.ShowAimPoint(2);
                }
            }

        }
        else
        {
            if (CameraManager.instance.playerGun.curGunStateType == GunState.Shoot)
            {

                // The saved gun entry at GamePanel's gunI picks aim point 3 when its
                // isShowAimpoint is set, and 1 otherwise.
                if (DataManager.Instance._savePlayers.haveGuns[GamePanel.instance.gunI].isShowAimpoint == true)
                {
                    isClic = true;
                    GamePanel.instance.ShowAimPoint(3);
                }
                else
                {
                    isClic = true;
                    GamePanel.instance.ShowAimPoint(1);
                }

            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
