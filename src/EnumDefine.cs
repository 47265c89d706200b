/*
 * Shared enumerations for UI panels, game and enemy states, weapons, chapters, rewards, logging
 * and touch events. Several use Chinese identifiers as member names, and members without an
 * explicit value count up from 0 in declaration order.
 */
using UnityEngine;

public enum EnumObjectState
{
    None,
    //--UI相关
    Initial,
    Loading,
    Ready,
    Disabled,
    Closing
}

/// <summary>
/// Values are explicit, 1 to 30 with None at -1; no member is 0, so default(EnumUIType) is an
/// unnamed 0 rather than None.
/// </summary>
public enum EnumUIType
{
    None = -1,
    PanelMain = 1,                  //主菜单
    PanelLoading = 2,               //加载界面
    GamePanel = 3,                  //游戏界面
    Top = 4,                     //上面的东西
    Underframe = 5,                  //下面的东西

    SelectGunPanel =6,               //选择枪界面
    RoleupgradePanel =7,             //角色升级界面                                       
    SevenDaySignInPagePanel=8,       //连续登录奖励
    ChoiceLevelPanel=9,              //关卡选择界面
    GoldLackPagePanel=10,            //金币不够提示界面
    GunSkinPanel=11,                 //枪皮肤界面
    GunStorePagePanel=12,            //枪商店界面
    GunUpgradePanel=13,              //枪升级界面
    TaskPanel=14,                    //任务界面
    TrueGunColumnPagePanel=15,       //真正枪架子界面
    TurntablePanel=16,               //转盘界面
    GoldAndDiamondShopPanel=17,      //钻石金币购买界面
    LevelModelPanel=18,              //关卡模式切换界面
    AwardPagePanel=19,               //奖励展示界面
    WinPanel=20,                     //胜利界面
    LostPanel=21,                    //失败界面
    RelivePanel=22,                  //复活界面
    PanelTutorial=23,
    TextPanel=24,
    FirstPagePanel=25,
    GuidePanel=26,
    UpdratePanel=27,
    BoxPanel=28,
    UIGridePanel=29,
    GunsBag=30,                      //枪背包
}
public enum EnumUIShowAnimStyle
{
    Normal,
    CenterScaleBigNormal,
    TopToSlide,
    DownToSlide,
    LeftToSlide,
    RightToSlide
}

//游戏状态
public enum GameState
{
    //逻辑开始
    Logic,
    //选择枪
    ChooseGun,
    //游戏暂停
    Pause,
    //游戏开始
    GameRun,
    Loading,

    Win,
    Failed,
}
public enum GameGunType
{
    普通手枪, 步枪, 散弹枪, 机关枪, 电枪, 榴弹枪, 冲锋枪

}

public enum ChapterType
{
    普通关卡, Boss关卡, 飞机关卡, 金猪关卡, 无尽关卡, 狙击关卡
}

public enum ChapterGoalType
{
    指定目标,
    时间限制,
    复活次数,
    剩余血量,
    指定波次,
    连击次数,
    杀怪数量
}


//每波结束的状态
public enum EnemyState
{ 
    //enemy enter the scene,if it is stoped ,it will able to shooting
    待机,
    //走路
    行走,
    跑步,
    攻击,
    受伤,
    死亡,
    销毁,
    出场,
    翻滚,
    挑衅,
    技能,
    起身,
    接头,
    抖动
}
public enum CombatMode
{
    普通模式,
    人质模式,
    闹铃炸弹
}


public enum CrossType
{
    十字, 交叉, 圆, 花
}
public enum EnemyType
{
    普通怪,
    远程怪,
    爬行怪,
    小丑怪J,
    小丑怪K,
    Boss,
    BadDog,
    /// <summary>
    /// AllEnemy is 10000, far outside the 0–6 range of the members above; a member added after it
    /// would take 10001.
    /// </summary>
    AllEnemy = 10000,
}
/// <summary>
/// Body 0 through Helmet 6 are explicit, so reordering the lines leaves the numbers unchanged.
/// </summary>
public enum EnemySite
{
    Body = 0,
    Head = 1,
    LeftArm = 2,
    RightArm = 3,
    LeftLeg = 4,
    RightLeg = 5,
    /// <summary>
    /// 盔甲
    /// </summary>
    Helmet = 6,
}
public enum EventEnemyType
{
    ChangeState,
    Stop,
    Relive
}
public enum EnemyTypeID
{
    城市风,
    嘻哈风,
    沙滩风,
    穆斯林,
    大胖子,
    护士,
    医生,
    比基尼
}
public enum EnemyDeadType
{
    DeadType0,
    DeadType1,
    DeadType2
}

public enum EventPlayerType
{
    CreatEnemy,
    Stop,
    Relive,
    GameCamera
}

public enum CameraShakeType
{
    DepthShark,
    HorizontalShark,
    VerticalShark
}


/// <summary>
/// Numbered implicitly, so None is 14 and default(AwardType) is BuyGold; inserting a member shifts
/// every later value, which matters wherever these values are stored as integers.
/// </summary>
public enum AwardType
{
    BuyGold,
    BuyDiamond,
    WatchVideoGetGold,
    WatchVideoGetDiamond,
    GetGun,
    buyGun,
    AwardInTurntable,         //转盘中获的s枪
    GetSkin,                  //获得皮肤
    GoldAndDiam,              //金币和钻石
    AwardEXP,                 //EXP
    DoubleExp,                //双倍经验
    vip,                  //18块钱的礼包
    GunsBag,                   //枪背包
    MoneyBag,                     //钱袋
    None,
    FlashCat,                //闪电狗印记
    ManicGun,              //格纳冲锋枪
    AKGunClips,             //AK47子弹
    M249GunClips,           //M249子弹
    StrakeGunClips,         //榴弹枪子弹
    mouthCard,              //月卡
    MouthDaliyAward,        //月卡领取每日奖励
}
public enum GoodType
{
    Equipment,//装备
    Goods,//消耗品
    Other//其他
}

public enum GunSkillType
{
    ICESKILL,//冰冻技能
    ClockBoomSkell,//闹铃炸弹技能
    AutoCollimation,//自动瞄准
    SnipeSkill,//狙击技能
    flashShill// 闪击
}

/// <summary>
/// Each level is one bit, DEBUG 1 up to CRITICAL 32, so levels can be OR-ed into a mask: WARNING |
/// ERROR is 12, and NONE is the empty mask. The enum has no Flags attribute, so ToString prints
/// combined values as plain numbers.
/// </summary>
public enum E_LogLevel
{
    NONE = 0,                // 不输出
    DEBUG = 1 << 0,          // Debug
    INFO = 1 << 1,           // Info
    WARNING = 1 << 2,        // Warning
    ERROR = 1 << 3,          // Error 
    EXCEPTION = 1 << 4,      // Exception
    CRITICAL = 1 << 5,       // Critical
};

public enum EnumTouchEventType
{
    OnClick,
    OnDown,
    OnUp,
    OnEnter,
    OnExit
};
