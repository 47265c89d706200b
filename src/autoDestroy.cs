/*
 * Destroys its GameObject once life seconds have passed; the countdown restarts each time the
 * object is enabled.
 */
using UnityEngine;
using DG.Tweening;

public class autoDestroy : MonoBehaviour
{
    public float life;
    private float curLife;

    // Use this for initialization
    void Start()
    {

    }
    private void OnEnable()
    {
        curLife = life;
    }
    // Update is called once per frame
    void Update()
    {
        // Scaled time counts only at scale 1; at any other scale, including 0 while paused, real
        // time is used, so the object still expires during a pause.
        if (Time.timeScale == 1)
        {
            curLife -= Time.deltaTime;
        }
        else
        {
            curLife -= Time.unscaledDeltaTime;
        }

        if (curLife < 0)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
