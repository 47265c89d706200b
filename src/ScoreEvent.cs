using UnityEngine;
using UnityEngine.UI;

public class ScoreEvent : MonoBehaviour {

    /// <summary>
    /// 飘动分钮
    /// </summary>
    public Transform scoreFa;
  
      void Start()
    {
        
       
    }
    // Update is called once per frame
     void Update () {

	}
    void OnEnable()
    {

    }
}
