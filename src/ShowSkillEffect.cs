/*
 * Spawns skill effects around the owning RoleBase whenever this object is enabled, either at once
 * or after a per-entry delay that Update counts down. Awake caches the owner from the parent
 * chain, and OnEnable depends on that: it arms each entry's timer, fires zero-delay entries
 * immediately, and registers this object with the owner through SetObjInRole. SetSpawn places each
 * entry at the owner or its target, can snap the point to the ground, adds a scaled local offset,
 * and then either activates prebuilt children or spawns pooled prefabs.
 */
using UnityEngine;

public class ShowSkillEffect : MonoBehaviour
{
    private Transform thisTF;
    [System.Serializable]
    public class EffectNeedShow
    {
        /// <summary>
        /// If this is true, effectTF, an object already under the role, is activated; otherwise Obj
        /// is spawned from the pool.
        /// </summary>
        public bool isAlreadCreatWithRoleBase;     //是否已经预先搭载在角色上面
        [VisibilityWithBool("isAlreadCreatWithRoleBase",false)]
        public GameObject Obj;
        [VisibilityWithBool("isAlreadCreatWithRoleBase", true)]
        public Transform effectTF;


    }
    [System.Serializable]
    public class Spawn
    {
        public EffectNeedShow[] EffectNeedShows;    //会显示的多个特效
        public float delayTime;             //延迟释放的时间
        /// <summary>
        /// Seconds left before this entry fires; it is re-armed from delayTime on every enable.
        /// </summary>
        [System.NonSerialized]
        public float curDelayTime;        //当前剩余延迟时间
        public bool isOnGround;             //是否吸附地面显示
        public Vector3 addPointLocalV3;     //位置偏移量
        public bool isChangeRotate; //改变方向
        public CreatPoint startPoint;       //应技能位置
    }
    public enum CreatPoint
    {
        Self = 0,//自己
        Target = 1,//目标
    }

    public Spawn[] spawns;

    protected RoleBase roleBase;

    private float curFireTime;

    private RoleBase target;

    private void Awake()
    {
        thisTF = transform;
        // The owner is searched from this object upward, so this object must sit under a RoleBase.
        roleBase = gameObject.GetComponentInParent<RoleBase>();
    }

    void OnEnable()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            /// <summary>
            /// 比如缓冲  开局必现的技能   被电死前强制吸附地面播放 立马消失
            /// </summary>
            if (spawns[i].delayTime > 0)
            {
                // A pooled object that is enabled again re-fires every entry.
                spawns[i].curDelayTime = spawns[i].delayTime;
            }
            else
            {
                /// <summary>
                /// 对单一只buff的值做改动 
                /// </summary>
                SetSpawn(spawns, i);
            }
        }
        roleBase.SetObjInRole(gameObject);
    }
    /// <summary>
    /// 应技能 受击特效需要判断   如帝王的闪电   吸附到被击打的人身上停留一段时间
    /// </summary>
    private void SetCheckDelaySpawn()
    {
        //被拉出来的时间
        for (int i = 0; i < spawns.Length; i++)
        {
            // Only entries with time left are ticked, so each delayed entry fires exactly once per
            // enable. Example: with a delay of 0.3, it fires on the first frame where the summed
            // deltaTime reaches 0.3.
            if (spawns[i].curDelayTime > 0)
            {
                spawns[i].curDelayTime -= Time.deltaTime;
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }
    }

    /// <summary>
    /// 将常驻的特效删除 一次性但是长时间的特效
    /// </summary>
    private void SetCheckSkilled() {
        curFireTime -= Time.deltaTime;
        if (curFireTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The position is built in order: owner or target position, optional ground snap, then the
    /// offset. The offset uses the owner's local axes, scaled by this object's world X scale; for
    /// example, (0,0,1) at scale 2 ends up 2 units in front of the owner.
    /// </summary>
    private void SetSpawn(Spawn[] spawns,int index)
    {
        /// <summary>
        /// 应技能的位置中心点
        /// </summary>
        Vector3 spawnPoint;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            spawnPoint = roleBase.transform.position;
        }
        else
        {
            spawnPoint = getTargetPosition();
        }
        // The ground ray starts at the owner, not at the chosen point, and reaches 100 units down
        // on the ground mask. A hit replaces the point even for Target entries, and a miss keeps
        // the earlier point.
        RaycastHit hitInfo;
        /// <summary>
        /// 吸附地面确定位置点
        /// </summary>
        if (spawns[index].isOnGround && Physics.Raycast(roleBase.transform.position, -Vector3.up, out hitInfo, 100, ConstData.GroundLayerMask))
        {
            spawnPoint = hitInfo.point;
        }

        /// <summary>
        /// 应偏移量
        /// </summary>
        spawnPoint += roleBase.transform.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);



        /// <summary>
        /// 挨个装载技能的特效
        /// </summary>
        for (int j = 0; j < spawns[index].EffectNeedShows.Length; j++)
        {
            if (spawns[index].EffectNeedShows[j].isAlreadCreatWithRoleBase)
            {
                // Prebuilt effects are only switched on and registered with the owner.
                spawns[index].EffectNeedShows[j].effectTF.gameObject.SetActive(true);
                roleBase.SetObjInRole(spawns[index].EffectNeedShows[j].effectTF.gameObject);
            }
            else
            {                
                // The spawned rotation copies the owner's when isChangeRotate is set, and is
                // identity otherwise.
                GameObject tempObj = ResourcePool.Instance.Spawn(spawns[index].EffectNeedShows[j].Obj, spawnPoint, spawns[index].isChangeRotate ? Quaternion.Euler(roleBase.transform.eulerAngles):Quaternion.identity).gameObject;
                if (tempObj.GetComponent<FlyBullet>() != null)
                {
                    // The bullet damage is read from the enemy config by curMonsterId and level,
                    // so the owner must be an Enemy at this point.
                    Enemy temp = roleBase as Enemy;
                    tempObj.GetComponent<FlyBullet>().damage = ConfigData.Instance().enemyConfigdata[(int)temp.curMonsterId][temp.level].atk;
                }
            }
        }

    }

    private Vector3 getTargetPosition()
    {
       
        // A Player owner gets the world origin as its target point; any other owner aims at what
        // enemies attack (NormalSkill): the hostage in 人质模式, else the player.
        if (roleBase.GetComponent<Player>() != null)
        {
            return Vector3.zero;
        }
        else
        {
            target = LevelManager.instance.curCombatMode == CombatMode.人质模式 ? (RoleBase)Hostage.Instance : Player.instance;
            return target.curTransform.position;
        }
    }

    void Update()
    {
        SetCheckDelaySpawn();
    }

}
