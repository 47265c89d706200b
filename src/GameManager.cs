/*
 * Keeps one scene object alive for the whole game. Through the static instance it shares effect
 * prefabs, gun prefabs and tuning values. At startup it loads resources, swaps the loading panel
 * for the main menu, adds that panel to DataManager's panel list, logs the page change and starts
 * the menu music.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake with no check, so if a second GameManager appears, it replaces this reference.
	/// </summary>
	public static GameManager instance = null;
    public int maxEnemyCount = 0;
    public float mouseMoveSpeed = 0;
    public GameState gamestate;
	public Camera UICamera;
    public Pool UIPool;
    //游戏枪预制体
    public GameObject[] playerGunPre;
    public GameObject[] playerGunSkill;
    //油桶销毁效果
    public GameObject oilBoxDestroyEffect;
    //子弹孔特效
    public GameObject bulletHoleEffect;
    public GameObject LiudanbulletHoleEffect;
    //枪口撞击效果
    public GameObject barrelHitEffect;
    //铁皮撞击效果
    public GameObject ironHitEffect;
    //书本撞击效果
    public GameObject bookHitEffect;
    //人身体血特效
    public GameObject bloodEffect;
    //爆炸头血特效
    public GameObject bloodBoomEffect;
    //人头血特效
    public GameObject headbloodEffect;
    //跟多hp弹珠提示
    public GameObject hpAddEffect;
    //监控框
    public GameObject enemyLockedIma;
    //冰冻的敌人死亡的时候特效
    public GameObject iceEnemyDeadEffect;
    //普通敌人死亡特效
    public GameObject enemyDeadGroundEffect;
    public GameObject fireBallEffect;
    //小丑普通敌人爆头，股骨骨折肩膀骨折特效
    public GameObject legArmBrokenEffect;

    //人质
    public GameObject hostageObj;
    //猪头
    public GameObject pigHeadShowObj;
    //忠诚的狗
    public GameObject dogObj;

	public GameObject enemyIceGasObj;			//冰人
    //问号丸敌人
    public GameObject enemyWenHaoObj;

    public GameObject crawlEnemyDeadEffectObj;
    public GameObject clownEnemySwordEffect;//监狱长剑的噱头

    void Awake()
	{
		instance = this;
		// The object survives scene loads, so instance and every prefab reference stay valid in
		// later levels.
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
		//加载资源
		ResourcePool.Instance.init();

        // Closing before opening means the loading panel and the main menu are never shown
        // together.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);

        // The main menu is added to DataManager's uiPanels list right after it is opened.
        DataManager.Instance.uiPanels.Add(EnumUIType.PanelMain);

        GMGSDK.SendPageLog(false, "PanelLoading", "PanelMain", "next");
        // This runs in Start, after every Awake of the objects loaded with it, so
        // SoundManager.self is already set if SoundManager loads in the same scene.
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);
	}
}
