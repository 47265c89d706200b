/*
 * Holds the state shared by players and enemies: health, shield, death flags, animation indices,
 * path progress and the movement tween. It also declares virtual hooks for damage, skills and
 * movement; most are empty here and are filled in by subclasses. Only three of them have bodies:
 * SetMoveToNext hands the role to its Spring, SetRoleStopMove pauses or resumes DOTween tweens on
 * curTransform, and AddHp heals up to a cap. NonSerialized fields are not saved with the object
 * and start at their defaults at runtime.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 函数重载  基类  角色  人和敌人的基类 玩家和敌人都继承该类
/// </summary>
public class RoleBase : MonoBehaviour
{
    [CNName("电流父节点")]
    /// <summary>
    /// 点流之父节点
    /// </summary>
    public GameObject DianliuFa;
    /// <summary>
    /// 是否风车下死亡
    /// </summary>
    public bool isFengcheDead;
    /// <summary>
    /// Transform的缓存引用
    ///缓存transform本身并不会优化速度,缓存transform的目的是隔离以后如果
    ///可能用到的方法,然后视具体情况,将缓存转换为组件缓存或者游戏对象gameObject缓存
    /// </summary>
    [System.NonSerialized]
    public Transform curTransform;

    public RoleType curRoleType;
    /// <summary>
    /// 脑袋中心位置
    /// </summary>
    public Transform headPoint;
    /// <summary>
    /// 第一个是普通攻击  面板活动按钮1 下标为0 以此类推
    /// </summary>
    public NormalSkill[] Attacks;
    /// <summary>
    /// 第一个是普通技能       面板活动按钮2 下标为0 以此类推
    /// </summary>
    public NormalSkill[] Skills;

    /// <summary>
    /// HP is the upper bound that AddHp clamps to. curHp is the live value that subclasses lower,
    /// and RemoteEnemy sets it to 0 on a lethal hit.
    /// </summary>
    public float HP;
    public float curHp;
    /// <summary>
    /// 这个变量是敌人到玩家的距离  会在战斗信息中   因为减伤技能的释放是要判断距离的
    /// </summary>
    public float enemyDistance;

    [VisibilityWithEnum("curRoleType", true, (int)RoleType.Enemy)]
    public float ShieldNum;
    [VisibilityWithEnum("curRoleType", true, (int)RoleType.Enemy)]
    public float curShieldNum;
    //是否死亡
    [System.NonSerialized]
    public bool isDead;
    /// <summary>
    /// 即将死亡标志的增加是为了加载以外的部分  如燃烧瓶和  人被链式摧毁   此时死亡的函数会执行两遍
    /// </summary>
    [System.NonSerialized]
    public bool isWillDead;
    //攻击和受伤的下标
    [System.NonSerialized]
    public int curAttackI;
    [System.NonSerialized]
    public int curSkillI;
    //受伤下表
    [System.NonSerialized]
    public int curHurtI;
    //死亡的下表
    [System.NonSerialized]
    public int curDeadI;
    //登场的下标
    [System.NonSerialized]
    public int curComeStateI;
    [System.NonSerialized]
    public Vector3 characterControllerCenter;

    [System.NonSerialized]
    public float characterControllerRadius;
    [System.NonSerialized]
    public float characterControllerHeight;



    [System.NonSerialized]
    public AnimatorStateInfo animaInfo;


    /// <summary>
    /// SetMoveToNext does nothing while this is null.
    /// </summary>
    [System.NonSerialized]
    public Spring curSpring;
    /// <summary>
    /// 动态路径  
    /// </summary>
    [System.NonSerialized]
    public Tween moveTween;
    /// <summary>
    /// 用来标记是否结束对其的出发指令  即基本激活状态的人是否可以影响  就像阻挡到人过后   人会消失不能影响死亡事件判定
    /// </summary>

    [System.NonSerialized]
    public bool isStopDoEvent;
    /// <summary>
    /// 标记可改变角色移动状态
    /// </summary>
    public RoleMoveState curRoleMoveState;
    /// <summary>
    /// 这是在某个节点暂停角色的移动
    /// </summary>
    public int curStayPathPoint;
    /// <summary>
    /// 标记是否需要进行抵达目的地判断  敌人第一次进场不需要判断  有攻击行为
    /// </summary>
    public bool isAttackPlay;

    [System.NonSerialized]
    public float AnimSpeed;
    /// <summary>
    /// 是否到达目的地
    /// </summary>
    public bool isArriveGoal;
    /// <summary>
    /// 在游戏中该角色是否处于受伤状态
    /// </summary>
    [System.NonSerialized]
    public bool isInHurt;
    /// <summary>
    /// 当前走到某路线的数值坐标
    /// </summary>
    [System.NonSerialized]
    public int curPathPoint;
    /// <summary>
    /// 实例化关卡路线的坐标管理类
    /// </summary>
    [System.NonSerialized]
    public CoordinateLine curCoordinateLine;
    /// <summary>
    /// 关卡行动路线中的函数坐标点
    /// </summary>
    [System.NonSerialized]
    public int CoordinateLinePointI;
    //是否是无敌状态
    public bool isInvincible;


    /// <summary>
    /// 阴影prefab上的Transform;
    /// </summary>
    public Transform shadowTf;

    /// <summary>
    /// 判断是否被电中
    /// </summary>
    public bool IsElectric;

    /// <summary>
    /// ShowSkillEffect uses level as an index into the enemy config, so it must hold a valid index
    /// before an enemy spawns a FlyBullet.
    /// </summary>
    [System.NonSerialized]
    public int level = -1;
    /// <summary>
    /// 计算伤害 防御力减少伤害  攻击随机伤害 暴击伤害 小于0不受击打
    /// </summary>
    /// <param name="AttackArgument"></param>
    /// <param name="Value"></param>
    /// <param name="isCritical"></param>
    /// <returns></returns>
    public virtual float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        // The base version deals no damage; subclasses provide the real calculation.
        return 0;
    }
    /// <summary>
    /// 随机是否是暴击
    /// </summary>
    /// <returns></returns>
    public virtual bool GetDamageIsCritical()
    {
        return false;
    }
    public virtual bool isNameWithCurStateStype()
    {
        return true;
    }
    public virtual void TowerDamaHurt(AttackParam ap)
    {
    }

    /// <summary>
    /// 应技能需要加入缓存池随着角色销毁而销毁
    /// </summary>
    /// <param name="objInRoles"></param>
    public virtual void SetObjInRole(GameObject objInRoles)
    {

    }

    /// <summary>
    /// 这个用在要受到的伤害接口中 ap为传入的战斗信息
    /// </summary>
    /// <param name="ap"></param>
    public virtual void ReceiveAttack(AttackParam ap)
    {

    }
    /// <summary>
    /// 应敌人路线中的路线节点信息  敌人初始化
    /// </summary>
    /// <param name="pathPoints"></param>
    public virtual void PathPoints(Vector3[] pathPoints)
    {
    }

    /// <summary>
    /// 子弹向玩家靠拢过后减速的函数
    /// </summary>
    /// <param name="addSpeed"></param>
    /// <param name="tm"></param>
    public virtual void ChangeSpeed(float addSpeed, float tm)
    {
    }
    /// <summary>
    /// 角色移动到下一个点
    /// </summary>
    public virtual void SetMoveToNext()
    {
        // Moving to the next point is left to the attached Spring.
        if (curSpring != null)
        {
            curSpring.SetPlayerMove(this);
        }
    }
    /// <summary>
    /// 控制停止移动角色函数
    /// </summary>
    /// <param name="state"></param>
    public virtual void SetRoleStopMove(RoleMoveState state)
    {
        // Stop pauses every DOTween tween targeting curTransform, and any other state resumes
        // them. curTransform is NonSerialized, so it must be assigned at runtime before this is
        // called.
        if (state == RoleMoveState.Stop)
        {
            curRoleMoveState = RoleMoveState.Stop;
            curTransform.DOPause();
        }
        else
        {
            curRoleMoveState = RoleMoveState.Move;
            curTransform.DOPlay();
        }
    }

    /// <summary>
    /// rate是每段回血0.5+value/SkillTimeSpace 的计算值
    /// </summary>
    /// <param name="rate"></param>
    public virtual void AddHp(int rate)
    {
        // Example: with HP 100, curHp 95 and rate 10, curHp becomes 100. A negative rate lowers
        // curHp with no floor, and the blood bar is refreshed either way.
        curHp += rate;
        if (curHp > HP)
        {
            curHp = HP;
        }
        UIManager.mInstance.panelGame.ShowRoleBlood(HP, curHp);
    }
}
