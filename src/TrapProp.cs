using UnityEngine;
using UnityEngine.UI;

public class TrapProp : MonoBehaviour
{
    public bool IsOpenTrap;//陷阱是否打开

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
