/*
 * Marks a patrol point; RemoteEnemy waits TurnIntervalTime seconds here before choosing another.
 */
using UnityEngine;
public class SnipeTurnPoint : MonoBehaviour {

    /// <summary>
    /// 停止时间
    /// </summary>
    [CNName("停留时间")]
    public float TurnIntervalTime = 2;

   
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
