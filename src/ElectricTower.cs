/*
 * Runs an electric trap cycle. SetElectircActive starts charging, and one ring on each tower turns
 * red every intervaltime. After four rings the towers turn red, the green points hide, IsOpenTrap
 * is set and every level enemy becomes hittable again. The barrier then stays active for the
 * TowerTimes read from its ElectricDamage. Afterwards the rings fade back in reverse, one per
 * quarter of intervaltimeclose, and the towers return to their normal material.
 */
using UnityEngine;
   
public class ElectricTower : TrapProp {
    [CNNameAttribute("电网")]
    public GameObject ElectBarrier;  //电网
    public GameObject[] leftTower;
    public GameObject[] rightTower;
    private float openinterval;       //开启圈圈间隔
    private float closeinerval;       //关闭圈圈间隔
    public float barriertime;        //电网出现  消失
    public Material quanRed;
    public Material quanYin;

    public bool IsopenTower = false;
    private bool IsCloseTower = false;
    private int quanIndex = 0;
    [CNNameAttribute("开启红圈时间间隔")]
    public float intervaltime = 0.2f;
    [CNNameAttribute("电网冷却时间")]
    public float intervaltimeclose = 10;
    [CNNameAttribute("电塔红material")]
    public Material towerRed;
    [CNNameAttribute("电塔普通material")]
    public Material towerYin;
    [CNNameAttribute("左边电塔")]
    public GameObject towerleft;
    [CNNameAttribute("右边电塔")]
    public GameObject towerRight;
    public GameObject LeftTowerGreenPoint;
    public GameObject RightTowerGreenPoint;
    void Awake()
    {
        // Barrier duration comes from ElectricDamage, so one inspector value controls both
        // scripts.
        barriertime = ElectBarrier.gameObject.GetComponent<ElectricDamage>().TowerTimes;
        openinterval = intervaltime;
        // Cooldown is split over four ring steps. Example: intervaltimeclose 10 gives one ring
        // every 2.5 s, about 10 s in all.
        closeinerval = intervaltimeclose / 4;
    }

    // Update is called once per frame
    void Update()
    {

        if (IsopenTower)
        {   //开启红圈间隔时间
            openinterval -= Time.deltaTime;
            // With the default 0.2 s, four red rings take about 0.8 s. The interval is reset on
            // each tick, so the next activation starts fresh.
            if (openinterval < 0)
            {
                openinterval = intervaltime;
                leftTower[quanIndex].GetComponent<MeshRenderer>().material = quanRed;
                rightTower[quanIndex].GetComponent<MeshRenderer>().material = quanRed;
                quanIndex++;     //上圈加1
            }
            // Rings 0..3 are used, so leftTower and rightTower need at least four elements.
            if (quanIndex > 3)   //超过红圈的index情况下
            {
                IsopenTower = false;
                towerleft.GetComponent<MeshRenderer>().material = towerRed;
                towerRight.GetComponent<MeshRenderer>().material = towerRed;
                LeftTowerGreenPoint.SetActive(false);
                RightTowerGreenPoint.SetActive(false);
				IsOpenTrap = true;
				// Clearing the flag lets each enemy take exactly one barrier hit during this
				// activation.
				foreach (var item in LevelManager.instance.LevelEnemys)
				{
					item.ISReceivePropDamage = false;
				}
            }
    
        }
        if (IsCloseTower)
        {//电网结束 红圈变绿色则进行红圈变绿圈
            closeinerval -= Time.deltaTime;
            if (closeinerval < 0)
            {
                closeinerval = intervaltimeclose / 4;
                // quanIndex - 1 is the last ring lit, so rings turn back in the order 3, 2, 1, 0.
                leftTower[quanIndex - 1].GetComponent<MeshRenderer>().material = quanYin;
                rightTower[quanIndex - 1].GetComponent<MeshRenderer>().material = quanYin;
                quanIndex--;     //上圈减1
            }
            if (quanIndex <= 0)    //电网关闭的状态下
            {
                IsCloseTower = false;
                towerleft.GetComponent<MeshRenderer>().material = towerYin;
                towerRight.GetComponent<MeshRenderer>().material = towerYin;
                LeftTowerGreenPoint.SetActive(true);
                RightTowerGreenPoint.SetActive(true);
            }

        }

        if (IsOpenTrap)
        {  //出现电网且电网
            ElectBarrier.SetActive(true);
            if (barriertime > 0)
            {
                barriertime -= Time.deltaTime;
            }
            else
            {
                // At expiry the timer is refilled for the next activation before the fade-back
                // starts.
                barriertime = ElectBarrier.gameObject.GetComponent<ElectricDamage>().TowerTimes;
                ElectBarrier.SetActive(false);
                IsOpenTrap = false;
                IsCloseTower = true; //红塔变化成为绿色塔
            }
        }
    }
   
    public void SetElectircActive() //开启电塔
    {
        // Requests are ignored while the rings are fading back. Otherwise this only sets the
        // charging flag for Update.
        if (IsCloseTower == true) return;  //若是绿色塔 不能开启电塔

        IsopenTower = true;
    }
}
