/*
 * Keeps the list of skinned parts (head, arms, legs, body) that make up a character. Enemies call
 * Combine after destroying a part, so the body is built from the parts still present. The parts
 * stay separate renderers here, each drawing itself, so a destroyed part is simply gone; Combine
 * records the parts that are left.
 */
using UnityEngine;

public class SkinnedMeshCombine : MonoBehaviour
{
    [System.NonSerialized]
    public SkinnedMeshRenderer[] parts;

    public void Combine()
    {
        parts = GetComponentsInChildren<SkinnedMeshRenderer>();
    }
}
