/*
 * The electric gun's lightning link from one enemy to the next. An enemy activates its
 * InteractElectric object and sets target to the next enemy's DianliuFa; every frame the line is
 * drawn from this object to target, and it is hidden once target is gone.
 */
using UnityEngine;

public class UVChainLightning : MonoBehaviour
{
    public Transform target;
    public LineRenderer lineRenderer;

    void Update()
    {
        lineRenderer.enabled = target != null;
        if (target == null)
            return;
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, target.position);
    }
}
