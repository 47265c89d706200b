/*
 * The player's camera rig in a level scene. Its own transform (curTransform) follows the player's
 * head point set by SetFollowTarget, and the player turns it by dragging on the game panel's slide
 * area (SlideEventTrigger): x turns the view around, y tilts it within maxPitchAngle. The camera
 * itself (mainCameraTf) sits below the rig and carries the recoil Animator; the weapon (playerGun)
 * is a child of the rig. PlayerGun writes its per-frame aim check into startChack,
 * isCheckShootEnemy, checkShootEnemyDistanceNotEnough and gunShootEnemyPoint. ChangeView and
 * SliderChangView zoom by narrowing the field of view; CameraShake shakes the rig along one axis;
 * SetPlayerDeadCamera rolls the view over when the player dies and back on revival.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    /// <summary>
    /// The level camera (a Camera despite the name); its object also carries the Animator with
    /// the recoil states GunShoot and KaiJingGunShoot.
    /// </summary>
    public Camera mainCameraTf;
    public PlayerGun playerGun;
    [System.NonSerialized]
    public Transform curTransform;
    /// <summary>
    /// Far clip plane GamePanel gives the camera in snipe levels on low-end phones.
    /// </summary>
    public float farClipPlaneValue;

    /// <summary>
    /// Lets PlayerGun run its aim check each frame; off while the player is dead.
    /// </summary>
    [System.NonSerialized]
    public bool startChack;
    [System.NonSerialized]
    public bool isCheckShootEnemy;
    [System.NonSerialized]
    public bool checkShootEnemyDistanceNotEnough;
    /// <summary>
    /// Where PlayerGun's aim check found a visible enemy this frame; BulletCreat aims there.
    /// </summary>
    [System.NonSerialized]
    public Vector3 gunShootEnemyPoint;
    /// <summary>
    /// True while zoomed in (near view).
    /// </summary>
    [System.NonSerialized]
    public bool isViewNear;

    // Largest up or down tilt a drag can give, in degrees.
    public float maxPitchAngle = 60f;
    // Degrees of one QuickChangeCamera swing.
    public float quickRotateAngle = 90f;
    // Roll of the view while the player is dead, in degrees.
    public float deadRollAngle = 60f;

    Transform followTarget;
    /// <summary>
    /// The camera's own field of view, used as the far view; the near view divides it by the zoom.
    /// </summary>
    float farFieldOfView;

    Vector3 shakeDir;
    float shakeStrength;
    float shakeAttenuation;
    float shakeMinStrength;
    float shakeEndTm;
    float shakeSign = 1f;

    void Awake()
    {
        instance = this;
        curTransform = transform;
        farFieldOfView = mainCameraTf.fieldOfView;
    }

    void LateUpdate()
    {
        if (followTarget == null)
            return;
        // The shake swaps side every frame; its strength falls by attenuation per second, not
        // below minStrength, until the duration is over.
        Vector3 offset = Vector3.zero;
        if (Time.time < shakeEndTm)
        {
            shakeSign = -shakeSign;
            offset = shakeDir * shakeStrength * shakeSign;
            shakeStrength = Mathf.Max(shakeStrength - shakeAttenuation * Time.deltaTime, shakeMinStrength);
        }
        curTransform.position = followTarget.position + curTransform.rotation * offset;
    }

    /// <summary>
    /// Starts following target (the player's head point) with the player's facing, and from then
    /// on the game panel's slide area turns this camera.
    /// </summary>
    public void SetFollowTarget(Transform target)
    {
        followTarget = target;
        curTransform.position = target.position;
        curTransform.rotation = target.rotation;
        UIManager.mInstance.panelGame.GetComponentInChildren<SlideEventTrigger>().setMoveAction(SetMoveX, SetMoveY);
    }

    /// <summary>
    /// Drag along x in screen pixels: turns the view around the vertical axis. The speed is the
    /// game panel's crossStarMoveSpeed, which it lowers as the zoom grows.
    /// </summary>
    void SetMoveX(float x)
    {
        if (Player.instance.isDead)
            return;
        Vector3 angles = curTransform.eulerAngles;
        angles.y += x * GamePanel.instance.crossStarMoveSpeed * Time.deltaTime;
        curTransform.eulerAngles = angles;
    }

    /// <summary>
    /// Drag along y in screen pixels: dragging up looks up, kept within maxPitchAngle.
    /// </summary>
    void SetMoveY(float y)
    {
        if (Player.instance.isDead)
            return;
        Vector3 angles = curTransform.eulerAngles;
        float pitch = angles.x > 180f ? angles.x - 360f : angles.x;
        pitch -= y * GamePanel.instance.crossStarMoveSpeed * Time.deltaTime;
        angles.x = Mathf.Clamp(pitch, -maxPitchAngle, maxPitchAngle);
        curTransform.eulerAngles = angles;
    }

    public void SetFireBullet()
    {
        playerGun.SetFireBullet();
    }

    /// <summary>
    /// Toggles between the far view and a near view zoomed in view times (ChangeView(2): half the
    /// far field of view), and moves the gun model to the matching pose.
    /// </summary>
    public void ChangeView(int view)
    {
        isViewNear = !isViewNear;
        mainCameraTf.fieldOfView = isViewNear ? farFieldOfView / view : farFieldOfView;
        playerGun.ChangeView(isViewNear);
    }

    /// <summary>
    /// Zooms the near view to num times (2, 4 or 8 from the game panel's zoom control).
    /// </summary>
    public void SliderChangView(int num)
    {
        isViewNear = true;
        mainCameraTf.fieldOfView = farFieldOfView / num;
        playerGun.ChangeView(true);
    }

    /// <summary>
    /// Swings the view quickly by quickRotateAngle to the left or right.
    /// </summary>
    public void QuickChangeCamera(bool isLeft)
    {
        Vector3 angles = curTransform.eulerAngles;
        angles.y += isLeft ? -quickRotateAngle : quickRotateAngle;
        curTransform.DORotate(angles, 0.3f);
    }

    /// <summary>
    /// Turns the view to the player's facing (after a Relive event has turned the player).
    /// </summary>
    public void SetRoleRotate()
    {
        curTransform.DORotate(Player.instance.curTransform.eulerAngles, 0.5f);
    }

    /// <summary>
    /// Rolls the view over by deadRollAngle when the player dies and stops the aim check; revival
    /// rolls it back and starts the check again.
    /// </summary>
    public void SetPlayerDeadCamera(bool isDead)
    {
        startChack = !isDead;
        Vector3 angles = curTransform.eulerAngles;
        angles.z = isDead ? deadRollAngle : 0;
        curTransform.DORotate(angles, 0.5f);
    }

    /// <summary>
    /// Shakes the rig along the type's axis (depth: forward, horizontal: right, vertical: up),
    /// starting at strength.
    /// </summary>
    public void CameraShake(CameraShakeType type, float strength, float attenuation, float minStrength, float duration)
    {
        switch (type)
        {
            case CameraShakeType.DepthShark:
                shakeDir = Vector3.forward;
                break;
            case CameraShakeType.HorizontalShark:
                shakeDir = Vector3.right;
                break;
            case CameraShakeType.VerticalShark:
                shakeDir = Vector3.up;
                break;
        }
        shakeStrength = strength;
        shakeAttenuation = attenuation;
        shakeMinStrength = minStrength;
        shakeEndTm = Time.time + duration;
    }
}
