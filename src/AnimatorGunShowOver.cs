/*
 * Handles putting the gun away. It plays the hide sound on entry; once the clip finishes, it hides
 * the current gun's object and calls SwitchGun(true) to swap weapons.
 */
using UnityEngine;

public class AnimatorGunShowOver : StateMachineBehaviour
{
    PlayerGun curGun;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.hideGunAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.hideGunAudioClip);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This runs on every update past the clip's end for as long as the state stays active.
        if (stateInfo.normalizedTime >= 1f)
        {
            curGun.curGunProperty.curTransform.gameObject.SetActive(false);
            curGun.SwitchGun(true);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
