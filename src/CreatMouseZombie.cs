/*
 * While isCreatEnemy is true, spawns one zombie per second at a random point inside this object's
 * BoxCollider footprint, at the object's own height. Each spawn gets a random lifetime and is
 * initialized at enemy level 4.
 */
using UnityEngine;

public class CreatMouseZombie : MonoBehaviour {
    public GameObject zombieObj;
    private BoxCollider boxCollider;

    private float creatIntervalTm = 0;

    public bool isCreatEnemy = true;
	// Use this for initialization
	void Start () {
        boxCollider = GetComponent<BoxCollider>();
        creatIntervalTm = 0;

    }
	
	// Update is called once per frame
	void Update () {
        if (isCreatEnemy)
        {
            if (creatIntervalTm <= 0)
            {
                // The range uses the collider size around the transform position, ignoring the
                // collider's center and the object's scale. Example: size.x 10 at x 0 spans -5..5.
                Vector3 pos = new Vector3(Random.Range(transform.position.x - boxCollider.size.x * 0.5f, transform.position.x + boxCollider.size.x * 0.5f), transform.position.y, Random.Range(transform.position.z - boxCollider.size.z * 0.5f, transform.position.z + boxCollider.size.z * 0.5f));
                GameObject enemyObj = GameObject.Instantiate(zombieObj, pos, transform.rotation);
                // The int overload of Random.Range excludes its upper bound, so showTm is 1, 2 or
                // 3 seconds.
                enemyObj.GetComponent<MouseZombie>().showTm = Random.Range(1, 4);
               

                EnemyClass enemyClass = new EnemyClass();
                enemyClass.enemyLevel = 4;
                enemyObj.GetComponent<MouseZombie>().SpawnInit(enemyClass);
                creatIntervalTm = 1;
            }
            else
            {
                creatIntervalTm -= Time.deltaTime;
            }
        }

    }

}
