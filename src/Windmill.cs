/*
 * Runs a fan trap in a fixed cycle: SetRotate starts a spin, a coroutine starts the slowdown, and
 * Update brings the spin to zero, starts the cooldown and then makes the trap ready again. Only
 * one cycle can run at a time, because SetRotate does nothing while the trap is open or cooling
 * down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 尖刺陷阱
/// </summary>
public class Windmill : TrapProp
{

    public GameObject FengcheZhu;//风车柱
    public GameObject Shanye;//扇叶父级

    [CNName("旋转时间")]
    public float time;
    [CNName("扇叶伤害")]
    public float WindDamage;
    [CNName("风车CD")]
    public float WindCD;
    [CNName("扇叶每帧旋转度数（负数）")]
    public float rotateAngle;
    bool IsCdIng = false;//风车cd

	public UnityEngine.Material materRed;
	public UnityEngine.Material matergreen;

    private bool isStopRotate = false;

    /// <summary>
    /// Live cooldown countdown; Awake copies WindCD into it, and it is reset to WindCD after each
    /// cooldown ends.
    /// </summary>
    private float _WindCD = 5;
    /// <summary>
    /// Degrees the blades turn each frame while the trap is open. It starts at rotateAngle and
    /// climbs toward 0 during the slowdown, so the spin speed depends on frame rate.
    /// </summary>
    private float _rotateAngle = -20f;

    void Awake()
    {
        _WindCD = WindCD;
        _rotateAngle = rotateAngle;
    }

    void Update()
    {
        if(isStopRotate)
        {
            if(Time.timeScale == 1)
            {
                _rotateAngle += 0.05f;
            }
            else
            {
                _rotateAngle += 0.05f;
            }

            // Adding 0.05 per frame from rotateAngle -20 reaches 0 after 400 frames, about 6.7 s at
            // 60 fps. The trap then closes, its colliders are switched off and the cooldown
            // starts.
            if(_rotateAngle >= 0)
            {
                _rotateAngle = rotateAngle;
                IsOpenTrap = false;
                isStopRotate = false;
                IsCdIng = true;
                FengcheZhu.transform.GetComponent<MeshRenderer>().material = materRed;
                // Shanye needs at least two CapsuleColliders, or this index throws.
                Shanye.GetComponents<CapsuleCollider>()[0].enabled = false;
                Shanye.GetComponents<CapsuleCollider>()[1].enabled = false;
            }
        }
        if (IsOpenTrap)
        {
            Shanye.transform.Rotate(new Vector3(0, _rotateAngle, 0));//顺时针
            FengcheZhu.transform.GetComponent<MeshRenderer>().material = materRed;
        }
        if (IsCdIng)
        {
            _WindCD -= Time.deltaTime;
            if (_WindCD <= 0)
            {
                IsCdIng = false;
                _WindCD = WindCD;
                FengcheZhu.transform.GetComponent<MeshRenderer>().material = matergreen;
            }
        }
    }

    public void SetRotate()
    {
        if(IsCdIng || IsOpenTrap)
        {
            return;
        }
        SoundManager.self.SetEffectAC(SoundManager.self.HitFanClip);
        IsOpenTrap = true;
        Shanye.GetComponents<CapsuleCollider>()[0].enabled = true;
        Shanye.GetComponents<CapsuleCollider>()[1].enabled = true;
        StartCoroutine(waitclosewindmill(time));
    }

    IEnumerator waitclosewindmill(float time)
    {
        // The slowdown starts one second before time runs out. For example, time 5 starts the
        // slowdown after 4 s, and the spin stops 400 frames later.
        yield return new WaitForSeconds(time-1f);
        isStopRotate = true;
    }
}
