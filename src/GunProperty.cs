/*
 * The component on each gun prefab (GameManager.playerGunPre / playerGunSkill). It holds what
 * PlayerGun and the gun's animator behaviours read: the gun's type, crosshair, animator, shot,
 * timings, reload and auto-charge settings, sounds and the model poses for the two views.
 * gunData is not part of the prefab: PlayerGun.SwitchGun fills it from the gun table.
 */
using UnityEngine;

public class GunProperty : MonoBehaviour
{
    // The gun's table row; PlayerGun.SwitchGun assigns it.
    [System.NonSerialized]
    public Gun_Data gunData;
    [System.NonSerialized]
    public Transform curTransform;
    // States Idle, Shoot, ShowPre, ShowOver, RefreshBullet, ShootReady with the AnimatorGunShow* behaviours.
    public Animator gunAnimator;
    // Fires one shot when the Shoot state starts.
    public BulletCreat shootSkill;
    public GameGunType curGuntype;
    public CrossType crossType;
    // Seconds between shots.
    public float fireInterValTm;
    // Count the RefreshBullet state loads up to before the magazine is full; PlayerGun.SwitchGun
    // sets it (1, or the magazine size for a gun that can fire while reloading).
    public int bulletReloadNum;
    public bool isCanShootWhenRefreshBullet;
    public bool isHaveShootReady;
    public bool isHaveShowReady;
    // Auto-charge while idle: after addInterValTm seconds, automaticAdd rounds every addSpeedTm seconds.
    public bool isAutomaticCharge;
    public float addInterValTm;
    public float addSpeedTm;
    public int automaticAdd;
    // The gun model, shown when the gun is drawn.
    public Transform gunTf;
    // Model poses for the near view and the normal view.
    public GunCreatPos gunCreatPos;

    public AudioClip shootAudioClip;
    public AudioClip refreshBulletAudioClip;
    public AudioClip pullGunAudioClip;
    public AudioClip hideGunAudioClip;

    void Awake()
    {
        curTransform = transform;
    }
}

/// <summary>
/// Local position and rotation of a gun model in the near view (change*) and the normal view
/// (ori*), as PlayerGun.ChangeView applies them.
/// </summary>
[System.Serializable]
public class GunCreatPos
{
    public Vector3 changePos;
    public Vector3 changeRotate;
    public Vector3 oriPos;
    public Vector3 oriRotate;
}
