/*
 * Shared constants: Resources-relative paths of the config tables, layer indices resolved by name,
 * one-bit layer masks built from them, and tag and name strings matched elsewhere. The layers are
 * static fields rather than const because LayerMask.NameToLayer only runs at runtime, when the
 * class is first used.
 */
using UnityEngine;

/// <summary>常量</summary>
public class ConstData {

    /// <summary>role配置数据路径</summary>
    public const string RoleCofigDataPath = "ConfigData/Hero_Data";

    /// <summary>敌人配置数据路径</summary>
    public const string EnemyCofigDataPath = "ConfigData/Monster_Data";

    /// <summary>道具配置数据路径</summary>
    public const string ItemCofigDataPath = "ConfigData/Item_Data";

    /// <summary>
    /// Resources path of the gun table, in the same folder as the other config tables.
    /// </summary>
    public const string GunCofigDataPath = "ConfigData/Gun_Data";

    /// <summary>StageProduce_Data</summary>
    public const string StageProduceCofigDataPath = "ConfigData/StageProduce_Data";

    /// <summary>gift_Data</summary>
    public const string GiftCofigDataPath = "ConfigData/Gift_Data";



    /// <summary>prefab资源路径</summary>
    public const string PrefabPath = "/Resources/Prefab";

    /// <summary>
    /// Layer indices come from the names set up in the project's Tags and Layers, and NameToLayer
    /// returns -1 for a name that is not defined.
    /// </summary>
    public static int DefaultLayer = LayerMask.NameToLayer("Default");
    public static int PlayerLayer = LayerMask.NameToLayer("Player");
    public static int GroundLayer = LayerMask.NameToLayer("Ground");
    public static int EnemyLayer = LayerMask.NameToLayer("Enemy");
    public static int TriggerLayer = LayerMask.NameToLayer("Trigger");
    public static int TalkLayer = LayerMask.NameToLayer("Talk");

    /// <summary>
    /// Static initializers run in textual order, so each mask sees its layer index already set.
    /// Each mask holds a single bit, e.g. index 8 gives 1 &lt;&lt; 8 = 256.
    /// </summary>
    public static LayerMask DefaultLayerMask = 1 << DefaultLayer;
    public static LayerMask PlayerLayerMask = 1 << PlayerLayer;
    public static LayerMask GroundLayerMask = 1 << GroundLayer;
    public static LayerMask EnemyLayerMask = 1 << EnemyLayer;
    public static LayerMask TriggerLayerMask = 1 << TriggerLayer;
    public static LayerMask TalkLayerMask = 1 << TalkLayer;

    public static string HeadTag = "Head";
    public static string GroundTag = "Ground";//地面
    public static string IronTag = "Iron";
    public static string OilBoxTag = "OilBox";
    public static string BarrelTag = "Barrel";
    public static string BookTag = "Book";
    public static string GlassTag = "Glass";
    public static string BoLiTag = "boli";//玻璃
    public static string SceneItemTag = "SceneItem";
    public static string LeftArmTag = "LeftArm";//左手
    public static string RightArmTag = "RightArm";//右手
    public static string LeftLegTag = "LeftLeg";//左腿
    public static string RightLegTag = "RightLeg";//右腿
    public static string HelmetTag = "Helmet";

    public static string FlyBullet = "FlyBullet";
    public static string ETower = "ETower";
    public static string Windmill = "Windmill";

    public static string TowerBarrier = "TowerBarrier";//障碍物

    public static string Fan = "Fan";//风扇
}
