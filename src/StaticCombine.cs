/*
 * Static-batches this object's child meshes once, when the object wakes.
 */
using UnityEngine;

public class StaticCombine : MonoBehaviour {

    void Awake()
    {
        StaticBatchingUtility.Combine(this.gameObject);
    }
}
