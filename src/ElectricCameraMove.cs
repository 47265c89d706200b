/*
 * Logs a message when a collider on ConstData.PlayerLayer enters this object's trigger; Start and
 * Update are empty.
 */
using UnityEngine;

public class ElectricCameraMove : MonoBehaviour {
    public Camera targetCamera;
  
 
    void Start () {
	
	}
	

	void Update () {
	
	}


    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == ConstData.PlayerLayer)
        {
            Debug.Log("镜头移动");
        }
    }
}
