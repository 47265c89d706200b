/*
 * Follows the player's position and the camera's rotation every frame, and in Awake sets the
 * body's local height from the selected chapter's flight height.
 */
using UnityEngine;

public class PlayerPlane : MonoBehaviour
{
    Transform curTransform;
    public Transform bodyTf;

    public float rotateSpeed;
    void Awake()
    {
        curTransform = this.transform;
        MyTool.SetLocalPositionY(bodyTf, LevelManager.instance.levelInfors[DataManager.Instance.curSelectChapterI].flyChapterHigh);
    }
    void Update()
    {
        curTransform.position = Player.instance.curTransform.position;
        curTransform.rotation = CameraManager.instance.curTransform.rotation;
    }

}
