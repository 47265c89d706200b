using UnityEngine;
   
   public class FlyZombie : MonoBehaviour
{
        // Use this for initialization
        void Start ()
    {
	   
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
