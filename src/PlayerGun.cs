/*
 * Drives the player's current weapon: it spawns the weapon model, plays its animation states,
 * keeps the magazine count and the UI in step, and turns the weapon to follow the camera. Each
 * frame, Update reads the weapon animator, runs the aim check, counts down the aim-assist cooldown
 * and fire interval, and smooths the weapon's rotation. CheckShootEnemy writes its results into
 * shared flags on CameraManager and, when an enemy first comes under the crosshair,
 * SetStartAutoMove turns the camera toward that enemy's head. StartSwitch, SwitchGun,
 * SetFireBullet and RefreshBullet all change state through SetAnimation, which uses
 * CheckCanChageState to refuse transitions that are not allowed.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class PlayerGun : MonoBehaviour
{
    [System.NonSerialized]
    public Transform curTransform;
    //当前枪械属性
    public GunProperty curGunProperty;
    /// <summary>
    /// Rounds left in the magazine, kept between 0 and gunData.bulletMaxNum by SetBulletNum.
    /// </summary>
    [System.NonSerialized]
    public int curBulletReloadNum;
    [System.NonSerialized]
    public int curBulletNum;
    public AnimatorStateInfo animaInfo;
    public GunState curGunStateType;
    public int curGunI;
    public float curFireIntervalTm;

    //枪械平滑偏移值
    public float offsetX = 1f;
    public float offsetY = 1f;
    public float followSpeed = 5f;
    public float smoothTime = 5f;

    Vector2 crossPos;
    RaycastHit[] hits;
    public ThrowBoomBullet throwBullet;
    public ThrowBoomBullet iceCreatBullet;
    /// <summary>
    /// Last ordinary or skill weapon index chosen; it starts at -1 and StartSwitch never stores the
    /// indices 100–103 here.
    /// </summary>
    public int oldGunI;
    public bool isStrtCutTime;
    public bool isInEnemy;
    public Vector3 adsorbPos;
    /// <summary>
    /// Aim-assist cooldown in seconds, counted down in Update while isStrtCutTime is set.
    /// </summary>
    public float startMoveTime = 2f;
    /// <summary>
    /// Allows another camera turn in SetStartAutoMove; it is cleared when a turn finishes and set
    /// again when the cooldown ends.
    /// </summary>
    private bool isDoLookOver = true;
    bool isMaskByDefault;

    void Awake()
    {
        isInEnemy = false;
        curTransform = this.transform;
        oldGunI = -1;
        isStrtCutTime = false;
    }

    void Start()
    {
        CameraManager.instance.startChack = true;
    }

    void OnEnable()
    {
        throwBullet.gameObject.SetActive(false);
        curGunStateType = GunState.Idle;
    }

    void Update()
    {
        if (curGunProperty != null)
        {
            // Samples animator layer 0 every frame so other code can read the current clip state.
            animaInfo = curGunProperty.gunAnimator.GetCurrentAnimatorStateInfo(0);
            if (CameraManager.instance.startChack == true)
            {
                CheckShootEnemy();
            }
        }
        // Aim-assist cooldown: a camera turn sets startMoveTime to 2 and starts this countdown,
        // and at zero the next turn is allowed again.
        if (isStrtCutTime)
        {
            startMoveTime -= Time.deltaTime;
            if (startMoveTime <= 0)
            {
                isDoLookOver = true;
                isStrtCutTime = false;
                startMoveTime = 0;
            }
        }

        CheckFireIntervalTm();
        UpdateGunPosition();
    }

    public void CheckShootEnemy()
    {
        // The cast runs forward from the camera along a capsule half a unit long, with radius
        // checkAttackRadius and range 1000, and it hits only the enemy layer.
        Vector3 startP = CameraManager.instance.curTransform.transform.position;
        Vector3 endP = CameraManager.instance.curTransform.transform.position + CameraManager.instance.curTransform.transform.forward * 0.5f;
        hits = Physics.CapsuleCastAll(startP, endP, curGunProperty.gunData.checkAttackRadius, CameraManager.instance.curTransform.transform.forward, 1000, (int)ConstData.EnemyLayerMask);
        // These flags are cleared on every call, so they describe only this frame's result.
        CameraManager.instance.isCheckShootEnemy = false;
        CameraManager.instance.checkShootEnemyDistanceNotEnough = false;
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                isMaskByDefault = true;
                if (hits[i].collider != null)
                {
                    if (hits[i].rigidbody != null && hits[i].rigidbody.gameObject.GetComponent<RoleBase>() != null)
                    {
                        // adsorbPos is taken from every hit that has a RoleBase, including hidden
                        // ones, so it ends up as the head of the last such hit checked before the
                        // loop stops.
                        adsorbPos = hits[i].rigidbody.gameObject.GetComponent<RoleBase>().headPoint.position;
                    }
                    // The line from the camera to the hit point ignores enemy and player layers,
                    // so only scenery can block it. If it is clear, the hit counts as visible.
                    if (!Physics.Linecast(startP, hits[i].point, ~((int)ConstData.EnemyLayerMask | (int)ConstData.PlayerLayerMask)))
                        isMaskByDefault = false;
                }

                //如果不是被遮挡的可以射
                if (isMaskByDefault == false)
                {
                    CameraManager.instance.isCheckShootEnemy = true;
                    CameraManager.instance.gunShootEnemyPoint = hits[i].point;
                    break;
                }

            }
            // The value is false here only if the loop broke on a visible hit; if every hit was
            // blocked, it is still true from the last one.
            if (isMaskByDefault == false)
            {
                CameraManager.instance.checkShootEnemyDistanceNotEnough = true;
            }

        }
        if (CameraManager.instance.isCheckShootEnemy == false)
        {
            isInEnemy = false;
        }
        else
        {
            // The camera turn starts only on the frame the crosshair first moves onto an enemy,
            // not on every frame it stays there.
            if (isInEnemy == false)
            {
                isInEnemy = true;
                SetStartAutoMove();
            }
        }
    }


    public void SetStartAutoMove()
    {
        if(isDoLookOver)
        {
            // Turns the camera toward the stored head point over 0.2 seconds. Only when the tween
            // completes is further assist blocked and the 2-second cooldown started.
            CameraManager.instance.curTransform.DOLookAt(adsorbPos, 0.2f).OnComplete(delegate
            {
                isDoLookOver = false;
                startMoveTime = 2f;
                isStrtCutTime = true;
                
            });
        }
    }

    void UpdateGunPosition()
    {

        // The target keeps the camera's pitch and yaw and drops its roll.
        Quaternion targetAng = Quaternion.Euler(CameraManager.instance.curTransform.eulerAngles.x, CameraManager.instance.curTransform.eulerAngles.y, 0);
        if (LevelManager.instance.isLockEnemy == true)
        {
            curTransform.rotation = CameraManager.instance.curTransform.rotation;
        }
        else
        {
            // Without an enemy lock, the weapon lags behind the camera. With smoothTime 5 at 60
            // fps, it closes about 8% of the gap each frame.
            curTransform.rotation = Quaternion.Slerp(curTransform.rotation, targetAng, smoothTime * Time.deltaTime);
        }


    }
    //开枪
    public void SetFireBullet()
    {
        // The shot is dropped while the fire interval is still running or the player is dead.
        if (curFireIntervalTm > 0 || Player.instance.isDead == true)
            return;
        // An empty magazine starts a reload instead of a shot.
        if (curBulletNum <= 0)
        {
            RefreshBullet();
        }
        else
        {
            SetAnimation(GunState.Shoot);
        }
    }

    //切换枪械
    public void StartSwitch(int gunI,bool isForcibly = false,bool isrecet = true)
    {
        if (curGunProperty != null)
        {
            // Unless forced, a switch is accepted only from Idle or RefreshBullet; otherwise it
            // returns before curGunI or oldGunI change.
            if (curGunStateType != GunState.Idle && curGunStateType != GunState.RefreshBullet && isForcibly == false)
                return;
            curGunI = gunI;
            // When a weapon is already held, this path only plays its ShowOver animation and does
            // not call SwitchGun itself.
            SetAnimation(GunState.ShowOver, isForcibly);
        }
        else
        {
            curGunI = gunI;
            SwitchGun(isrecet);
        }
        // Indices 100–103 are not stored as oldGunI.
        if (gunI != 100 && gunI != 101 && gunI != 102 && gunI != 103)
        {
            oldGunI = gunI;
        }
        curFireIntervalTm = 0;
    }
    //真正切换 枪械
    public void SwitchGun(bool isreset = true)
    {
        // The previous weapon model is destroyed before the new one is set up.
        if (curGunProperty != null)
            Destroy(curGunProperty.gameObject);

        // Index 101 activates throwBullet and index 100 activates iceCreatBullet. Neither builds a
        // weapon model, so curGunProperty is left null.
        if (curGunI == 100 || curGunI == 101)
        {
            //手榴弹
            if (curGunI == 101)
            {
                throwBullet.gameObject.SetActive(true);
            }
            if (curGunI == 100)
            {
                //iceCreatBullet
                iceCreatBullet.gameObject.SetActive(true);
            }
            curGunProperty = null;
        }
        else
        {
            GameObject obj = null;
            // Indices below 100 come from playerGunPre. Indices 102 and up come from
            // playerGunSkill, offset by 102, so 103 maps to slot 1.
            if (curGunI < 100)
            {
                obj = Instantiate(GameManager.instance.playerGunPre[curGunI], curTransform.position, Quaternion.identity);
            }
            else
            {
                obj = Instantiate(GameManager.instance.playerGunSkill[curGunI - 102], curTransform.position, Quaternion.identity);
            }
            obj.transform.SetParent(curTransform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            obj.transform.localScale = Vector3.one;

            curGunProperty = obj.GetComponent<GunProperty>();
            // The weapon's stats come from its config row at the saved upgrade level for that
            // index.
            if (curGunI < 100)
            {
                curGunProperty.gunData = ConfigData.Instance().gunConfigData[curGunI][
                DataManager.Instance._savePlayers.haveGuns[curGunI].gunLevel];
            }
            else
            {
                curGunProperty.gunData = ConfigData.Instance().gunConfigData[curGunI][
                    DataManager.Instance._savePlayers.haveGuns[curGunI - 102].gunLevel];
            }

            // A weapon that can fire while reloading refills its whole magazine per reload; any
            // other weapon uses 1.
            curGunProperty.bulletReloadNum = curGunProperty.isCanShootWhenRefreshBullet ? curGunProperty.gunData.bulletMaxNum : 1;
            SetAnimation(GunState.ShowPre, false);
            // With reset, the magazine is filled to the maximum. Without reset, the current count
            // is kept and clamped to the new weapon's maximum.
            if (isreset == true)
                SetBulletNum(true, 0);
            else
            {
                SetBulletNum(false, 0);
            }
            UIManager.mInstance.panelGame.ShwoCrossType();
            if (GamePanel.instance != null)
            {
                GamePanel.instance.ChangeSkillImage();
            }
        }
    }

    //刷新子弹
    public void RefreshBullet()
    {
        // No reload starts when there is no weapon model or the magazine is already full.
        if (curGunProperty == null || curBulletNum >= curGunProperty.gunData.bulletMaxNum)
            return;
        SetAnimation(GunState.RefreshBullet, false);
    }


    //设置动作
    public void SetAnimation(GunState type, bool isForcibly = false)
    {
        // isForcibly skips the transition rules.
        if (!CheckCanChageState(type) && !isForcibly)
            return;
        curGunStateType = type;
        string animaName = string.Empty;
        switch (curGunStateType)
        {
            case GunState.Idle:
                animaName = "Idle";
                break;
            case GunState.Shoot:
                animaName = "Shoot";
                break;
            case GunState.ShowPre:
                animaName = "ShowPre";
                break;
            case GunState.ShowOver:
                animaName = "ShowOver";
                break;
            case GunState.RefreshBullet:
                animaName = "RefreshBullet";
                break;
            case GunState.ShootReady:
                animaName = "ShootReady";
                break;
        }
        if (!string.IsNullOrEmpty(animaName))
        {
            // Playing from normalized time 0 restarts the clip even if that state is already
            // playing.
            curGunProperty.gunAnimator.Play(animaName, -1, 0);
        }
    }
    bool CheckCanChageState(GunState type)
    {
        // Shoot is refused during ShootReady, ShowPre, ShowOver, and during RefreshBullet unless
        // the weapon allows firing while reloading. RefreshBullet starts only from Idle, ShowOver
        // from Idle or RefreshBullet (the states StartSwitch accepts). Every other state is always
        // allowed.
        switch (type)
        {
            case GunState.Shoot:
                if (curGunStateType == GunState.ShootReady || curGunStateType == GunState.ShowOver
                    || curGunStateType == GunState.ShowPre || (curGunStateType == GunState.RefreshBullet
                     && curGunProperty.isCanShootWhenRefreshBullet == false))
                    return false;
                break;
            case GunState.RefreshBullet:
                if (curGunStateType != GunState.Idle)
                    return false;
                break;
            case GunState.ShowOver:
                if (curGunStateType != GunState.Idle && curGunStateType != GunState.RefreshBullet)
                    return false;
                break;
        }
        return true;
    }




    void CheckFireIntervalTm()
    {
        // Counts the interval down by frame time; a value that has gone negative is reset to 0 on
        // the following frame.
        if (curFireIntervalTm >= 0)
        {
            curFireIntervalTm -= Time.deltaTime;
        }
        else
        {
            curFireIntervalTm = 0;
        }
    }

    public void SetBulletNum(bool isReset, int num)
    {
        if (isReset)
        {
            curBulletNum = curGunProperty.gunData.bulletMaxNum;
            curBulletReloadNum = curGunProperty.bulletReloadNum;
        }
        else
        {
            // The change is clamped to the range 0 to max. With max 30 and 5 rounds, -7 gives 0
            // and +40 gives 30.
            curBulletNum += num;

            if (curBulletNum < 0)
                curBulletNum = 0;
            if (curBulletNum >= curGunProperty.gunData.bulletMaxNum)
                curBulletNum = curGunProperty.gunData.bulletMaxNum;
        }
        // The displayed count is overwritten with the magazine count here, so the UI always shows
        // curBulletNum.
        curBulletReloadNum = curBulletNum;
        if (curBulletReloadNum <= 0)
        {
            curBulletReloadNum = 0;

        }
        UIManager.mInstance.panelGame.SetBulletNum(curBulletReloadNum);
    }

    public void CheckIsRefreshBullet()
    {
        if (curBulletNum <= 0)
        {
            RefreshBullet();
        }
    }

    /// <summary>
    /// Switches the weapon model between its near-view and normal local position and rotation
    /// presets.
    /// </summary>
    public void ChangeView(bool isViewNear)
    {
        if (isViewNear)
        {
            curGunProperty.transform.localPosition = curGunProperty.gunCreatPos.changePos;
            curGunProperty.transform.localEulerAngles = curGunProperty.gunCreatPos.changeRotate;
        }
        else
        {
            curGunProperty.transform.localPosition = curGunProperty.gunCreatPos.oriPos;
            curGunProperty.transform.localEulerAngles = curGunProperty.gunCreatPos.oriRotate;
        }
    }
}
