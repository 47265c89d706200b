/*
 * Batches a group of clones of one prefab that DoRecord gathered under this object (clones with
 * one material and no children). GetChildMaterial takes the material the group shares from its
 * first child; Combine static-batches the children into one draw, as StaticCombine does.
 */
using UnityEngine;

public class CombineMeshes : MonoBehaviour
{
    [System.NonSerialized]
    public Material material;

    public void GetChildMaterial()
    {
        material = GetComponentInChildren<MeshRenderer>().sharedMaterial;
    }

    public void Combine()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
