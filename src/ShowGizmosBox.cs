/*
 * Draws a cyan wire box in the editor over the attached BoxCollider, caching the collider lookup
 * on the first draw.
 */
using UnityEngine;

public class ShowGizmosBox : MonoBehaviour
{
    BoxCollider boxCollider;

    //里面的线框立方体，表示了场景中的碰撞体的所占用的空间
    void OnDrawGizmos()
    {
        if (boxCollider == null)
        {
            boxCollider = GetComponent<BoxCollider>();
        }
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireCube(boxCollider.bounds.center, boxCollider.bounds.size);
    }
}
