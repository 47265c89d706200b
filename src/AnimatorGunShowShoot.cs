/*
 * Handles one shot of a regular gun. On entry it initialises the shoot skill, restarts the
 * fire-interval timer, and plays the shot sound; for 步枪, 散弹枪 and 榴弹枪 it also plays a camera recoil
 * animation. While the clip runs, it shows an aim point whenever the camera's player gun is in
 * Shoot. At the clip's end it returns to Idle, allows clicks again, and restores the aim point if
 * this shot changed it.
 */
using UnityEngine;

public class AnimatorGunShowShoot : StateMachineBehaviour
{
    PlayerGun curGun;
    BulletCreat curSkill;
    /// <summary>
    /// Records that the aim point was switched during this shot, so ShowAimPoint(2) runs only once
    /// at the end.
    /// </summary>
    private bool isClic;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.shootSkill != null)
        {
            curSkill = curGun.curGunProperty.shootSkill;
            curSkill.SetInit();
        }
        curGun.curFireIntervalTm = curGun.curGunProperty.fireInterValTm;
        if (curGun.curGunProperty.shootAudioClip != null)
        {
            SoundManager.self.SetPlaySpeakAC(curGun.curGunProperty.shootAudioClip);
        }
        if (curGun.curGunProperty.curGuntype == GameGunType.步枪 || curGun.curGunProperty.curGuntype == GameGunType.散弹枪 || curGun.curGunProperty.curGuntype == GameGunType.榴弹枪)
        {
            // A field of view of 10 or less selects the KaiJingGunShoot recoil for 步枪; every other
            // case uses GunShoot.
            if (curGun.curGunProperty.curGuntype == GameGunType.步枪 && CameraManager.instance.mainCameraTf.GetComponent<Camera>().fieldOfView <= 10f)
            {
                CameraManager.instance.mainCameraTf.GetComponent<Animator>().Play("KaiJingGunShoot", -1, 0);
            }
            else
            {
                CameraManager.instance.mainCameraTf.GetComponent<Animator>().Play("GunShoot", -1, 0);
            }
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Past 40% of the clip with no rounds left, a 步枪 in the near view is switched by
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
            // This checks the gun held by CameraManager, not curGun, and the aim point choice
            // comes from the saved gun at GamePanel's gunI.
            if (CameraManager.instance.playerGun.curGunStateType == GunState.Shoot)
            {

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
