/*
 * Moves a projectile straight toward a target. Init points it at the goal, makes it visible and
 * schedules its deactivation; Update moves it forward while it is active; OnDisable stops it, so
 * each reuse needs a new Init.
 */
using UnityEngine;

public class ShootBullet : MonoBehaviour
{
    Transform curTransform;
    public float moveSpeed;
    public AudioClip bornAudioclip;

    bool isCanMove;
    float destroyTm;

    Vector3 goal;
    void Awake()
    {
        curTransform = this.transform;
    }
    public void Init(Vector3 goal, bool isShootAny)
    {
        curTransform = this.transform;
        this.goal = goal;
        curTransform.LookAt(goal);
        isCanMove = true;

        // Both branches give a lifetime of 0.5 seconds.
        if (isShootAny)
            destroyTm = 0.5f;
        else
        {
            destroyTm = 0.5f;
        }

        gameObject.SetActive(true);
        MyTool.SetCoroutine(this, delegate
         {
             gameObject.SetActive(false);
         }, destroyTm);
    }
    void Update()
    {
        if (isCanMove)
        {
            // The movement is in local space, so after LookAt in Init it follows the line toward
            // the goal.
            curTransform.Translate(moveSpeed * Vector3.forward * Time.deltaTime);
        }
    }

    void OnDisable()
    {
        isCanMove = false;
    }
}
