/*
 * A scripted camera view of the level scene. A player Stop event (EventPlayerProperty.curCameraEvent)
 * activates it while the player stands; it turns the camera to lookPoint over lookTm seconds. A
 * later Relive event resumes the player and turns the camera back (CameraManager.SetRoleRotate).
 */
using DG.Tweening;
using UnityEngine;

public class GameCameraEvent : MonoBehaviour
{
    public Transform lookPoint;
    public float lookTm;

    void OnEnable()
    {
        CameraManager.instance.curTransform.DOLookAt(lookPoint.position, lookTm);
    }
}
