/*
 * On entering the gun-draw state, it plays the gun's draw sound, if it has one, and shows the gun
 * model. When the draw finishes, it moves to the ready state or to idle.
 */
using UnityEngine;

public class AnimatorGunShowPre : StateMachineBehaviour {

    private PlayerGun curGun;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        // pullGunAudioClip may be unset, so the effect is only played when a clip exists.
        if (curGun.curGunProperty.pullGunAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.pullGunAudioClip);
        }
        
        curGun.curGunProperty.gunTf.gameObject.SetActive(true);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


        // One full pass of the draw clip; after that the next state is set on every update until
        // the animator leaves this state.
        if (stateInfo.normalizedTime >= 1)
        {
            // Guns that have a show-ready pose go to ShootReady; all other guns go straight to
            // Idle.
            if (curGun.curGunProperty.isHaveShowReady)
            {
                curGun.SetAnimation(GunState.ShootReady, false);
            }
            else
            {
                curGun.SetAnimation(GunState.Idle, false);            
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
