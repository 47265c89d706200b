/*
 * Applies barrier damage to enemies entering this trigger. It only reacts to a collider on the
 * enemy layer tagged ElectTowerCol, and takes the Enemy from that collider or one of its parents.
 * Each enemy is hit once per activation, with a sound and a 电塔 prop attack that uses TowerDamage
 * as both normal and shield damage.
 */
using UnityEngine;

public class ElectricDamage : MonoBehaviour {
    [CNNameAttribute("电网伤害")]
    public float TowerDamage;    //电网伤害
    [CNNameAttribute("电网开启时间")]
    public float TowerTimes;     //开启时间
    public GameObject electricPrefab; //电网特效
    private RoleBase roleBase;
    private PropAttackParam propAp = new PropAttackParam();
    private AttackParam ap = new AttackParam();

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void OnTriggerEnter(Collider col)
    {

        // One shared PropAttackParam instance is refilled on every entry and passed to each enemy
        // hit.
        propAp._propType = PropType.电塔;
        propAp._damage = TowerDamage;
        propAp._shieldDamage = TowerDamage;
        if (col.gameObject.layer == ConstData.EnemyLayer && col.tag == "ElectTowerCol")
        {
            Enemy enemy;
            if (col.GetComponent<Enemy>() != null)
            {
                enemy = col.GetComponent<Enemy>();
            }
            else
            {
                enemy = col.GetComponentInParent<Enemy>();
            }
            if (enemy != null)
            {
                // The ISReceivePropDamage flag blocks repeat hits from the same barrier.
                // ElectricTower clears it for all level enemies each time the barrier opens.
                if (enemy.ISReceivePropDamage == false)
                {
                    SoundManager.self.SetEffectAC(SoundManager.self.enemyColideelevtric);
                    enemy.ISReceivePropDamage = true;
                    enemy.ReceivePropAttack(propAp);
                }
            }





        }
    }
}
