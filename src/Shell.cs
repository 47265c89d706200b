/*
 * Counts life down by frame time and destroys the object once it reaches zero or below.
 */
using UnityEngine;

public class Shell : MonoBehaviour
{
    private Transform m_Transform;

    public float life;
    private void Awake()
    {
        m_Transform = transform;
    }

    void Update()
    {
        if (life<=0)
        {
            Destroy(gameObject);
        }
        else
        {
            life -= Time.deltaTime;
        }                      
    }
}
