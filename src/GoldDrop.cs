/*
 * A helper that, after SetInit, spawns dropCnt gold pickups from the pool one by one,
 * dropIntervalTm apart, and sends each to a random point around enemyPosition. It deactivates
 * itself once all of them are out.
 */
using UnityEngine;

public class GoldDrop : MonoBehaviour 
{
    public GameObject goldObj;
    public float dropIntervalTm;
    public float minDropDistance;
    public float maxDropDistance;

    bool startDrop;
    float curDropTm;
    int curDropCnt;
    int dropCnt;

    Vector3 enemyPosition;

    public void SetInit(int add,Vector3 pos)
    {
        // A count of 0 or less sends Update straight to deactivation.
        dropCnt = add;
        startDrop = true;
        curDropCnt = 0;
        curDropTm = 0;
        enemyPosition = pos;
    }

   void Update()
    {
       if (startDrop)
       {
           if (curDropCnt < dropCnt)
           {
               // curDropTm starts at 0, so the first coin appears on the first Update after
               // SetInit.
               if (curDropTm <= 0)
               {
                   Transform obj = ResourcePool.Instance.Spawn(goldObj, transform.position, Quaternion.identity); 
                   float ds= Random.Range(minDropDistance,maxDropDistance);
                   // X and Z are drawn separately within ±ds, so the landing area is a square.
                   // Example: ds = 2 at enemy (5,0,5) gives x and z in [3,7].
                   Vector3 pos = new Vector3(Random.Range(enemyPosition.x - ds, enemyPosition.x + ds),
                       enemyPosition.y,
                       Random.Range(enemyPosition.z - ds, enemyPosition.z + ds));
                   obj.GetComponent<MonsterGold>().SetInit( pos);
                   curDropTm = dropIntervalTm;
                   curDropCnt++;
                   
               }
               else
               {
                   curDropTm -= Time.deltaTime;
               }
           }
           else
           {
               startDrop = false;
               gameObject.SetActive(false);
           }
       }
    }
}
