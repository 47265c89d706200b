/*
 * Spins the light about its Z axis at 10 times speed degrees per real second, ignoring time scale.
 */
using UnityEngine;

public class LightaRotation : MonoBehaviour
{
    public GameObject light;
    public float speed;

    private void Update()
    {
        light.transform.Rotate(new Vector3(0, 0, 10) * Time.unscaledDeltaTime * speed);
    }
}
