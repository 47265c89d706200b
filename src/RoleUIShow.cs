/*
 * Cycles a menu character through idle animations. Update starts a timer coroutine whenever
 * isChangeState is set; the coroutine waits a random 3 to 6 seconds, picks LeftAndRightLook or
 * RotateGun and sets the flag again, so the cycle repeats. Every frame AnimatorPlay pushes myState
 * into the Animator bools.
 */
using UnityEngine;
using System.Collections;

public class RoleUIShow : MonoBehaviour
{
    public Animator roleAnimi;
    private bool isChangeState;

    public RoleState myState;

    void Start()
    {
        myState = RoleState.Idel;
        // Starts the first timer on the first Update.
        isChangeState = true;
    }

    void Update()
    {
        if (isChangeState)
        {
            // Cleared before starting so only one coroutine runs per cycle.
            isChangeState = false;
            WaitTimePlayAnim();
        }
        AnimatorPlay();
    }

    public void AnimatorPlay()
    {
        if (myState == RoleState.Idel)
        {
            roleAnimi.SetBool("isLeftAndRightLook", false);
            roleAnimi.SetBool("isIdel", true);
            roleAnimi.SetBool("isRotateGun", false);
        }
        if (myState == RoleState.LeftAndRightLook)
        {
            roleAnimi.SetBool("isLeftAndRightLook", true);
            roleAnimi.SetBool("isIdel", true);
            roleAnimi.SetBool("isRotateGun", false);
        }
        if (myState == RoleState.RotateGun)
        {
            roleAnimi.SetBool("isLeftAndRightLook", false);
            roleAnimi.SetBool("isIdel", true);
            roleAnimi.SetBool("isRotateGun", true);
        }
    }
    public void StopPlay()
    {
        myState = RoleState.Idel;
    }


    public void WaitTimePlayAnim()
    {
        StartCoroutine(WaitTime());
    }
    IEnumerator WaitTime()
    {
        int num = 0;
        int stateIndex = 0;
        System.Random ran = new System.Random();
        // The upper bound is exclusive, giving 3 to 6 whole seconds, counted one scaled
        // WaitForSeconds at a time.
        int time = ran.Next(3, 7);

        while (num < time)
        {
            num++;
            yield return new WaitForSeconds(1);
        }
        isChangeState = true;
        // Yields only 1 or 2, so the timer never picks Idel; only StopPlay returns to it, until
        // the next pick.
        stateIndex = ran.Next(1, 3);
        switch (stateIndex)
        {
            case 1:
                myState = RoleState.LeftAndRightLook;
                break;
            case 2:
                myState = RoleState.RotateGun;
                break;
        }
    }

    public enum RoleState
    {
        Idel,
        LeftAndRightLook,
        RotateGun
    }


}
