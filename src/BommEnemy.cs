/*
 * Blows a dismembered enemy model apart. Each time the object becomes active, the first time
 * through Start, it turns on the explosion effect, makes sure the head and each limb have a
 * Rigidbody, and pushes them with an explosion force from boomPosition plus a fixed per-part
 * force. On disable, the parts go back to the local positions saved in Awake and their Rigidbodies
 * are destroyed, so the same object can be enabled and exploded again.
 */
using UnityEngine;

public class BommEnemy : MonoBehaviour
{
    public Transform boomPosition;
    public GameObject leftArm;
    public GameObject leftLeg;
    public GameObject rightArm;
    public GameObject rightLeg;
    public GameObject head;
    public Vector3 leftArmAddForce;
    public Vector3 rightArmAddForce;
    public Vector3 leftLegAddForce;
    public Vector3 RightLegAddForce;
    public Vector3 BodyAddForce;
    public Vector3 HeadTfAddForce;
    public GameObject lizibaozha;
    public MonsterId curmonsterId;
    public Material[] CanhaiMaterial;
    public MeshFilter[] CanhaiFilter;

    private Vector3 headInitPos;
    private Vector3 leftArmInitPos;
    private Vector3 leftLegInitPos;
    private Vector3 rightArmInitPos;
    private Vector3 rightLegInitPos;



    bool isboom = false;
    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so this flag leaves the first
    /// explosion to Start and keeps Boom from running twice.
    /// </summary>
    bool IsFirst = true;
    /// <summary>
    /// Strength passed to every AddExplosionForce call; each part uses a radius of 100 around
    /// boomPosition.
    /// </summary>
    private int addboomforce = 100;

    private void Awake()
    {
        // Saved once, before any physics moves the parts, so that OnDisable can restore them.
        headInitPos = head.transform.localPosition;
        leftArmInitPos = leftArm.transform.localPosition;
        leftLegInitPos = leftLeg.transform.localPosition;
        rightArmInitPos = rightArm.transform.localPosition;
        rightLegInitPos = rightLeg.transform.localPosition;
    }

    private void OnEnable()
    {
        if (!IsFirst)
        {
            Boom();
        }
    }


    private void Start()
    {
        Boom();
        IsFirst = false;
    }

    void Boom()
    {
        lizibaozha.SetActive(true);
        // A Rigidbody is added only when missing, since OnDisable removes them and a re-enabled
        // object needs them again.
        if (leftArm.GetComponent<Rigidbody>() == null)
        {
            leftArm.AddComponent<Rigidbody>();
        }
        if (leftLeg.GetComponent<Rigidbody>() == null)
        {
            leftLeg.AddComponent<Rigidbody>();
        }
        if (rightArm.GetComponent<Rigidbody>() == null)
        {
            rightArm.AddComponent<Rigidbody>();
        }
        if (rightLeg.GetComponent<Rigidbody>() == null)
        {
            rightLeg.AddComponent<Rigidbody>();
        }
        if (head.GetComponent<Rigidbody>() == null)
        {
            head.AddComponent<Rigidbody>();
        }
        // AddExplosionForce weakens with a part's distance from boomPosition inside the radius,
        // and AddForce then adds that part's own vector.
        head.GetComponent<Rigidbody>().AddExplosionForce(addboomforce, boomPosition.position, 100);
        head.GetComponent<Rigidbody>().AddForce(HeadTfAddForce);
        leftArm.GetComponent<Rigidbody>().AddExplosionForce(addboomforce, boomPosition.position, 100);
        leftArm.GetComponent<Rigidbody>().AddForce(leftArmAddForce);
        leftLeg.GetComponent<Rigidbody>().AddForce(leftLegAddForce);
        leftLeg.GetComponent<Rigidbody>().AddExplosionForce(addboomforce, boomPosition.position, 100);
        rightArm.GetComponent<Rigidbody>().AddForce(rightArmAddForce);
        rightArm.GetComponent<Rigidbody>().AddExplosionForce(addboomforce, boomPosition.position, 100);
        rightLeg.GetComponent<Rigidbody>().AddForce(RightLegAddForce);
        rightLeg.GetComponent<Rigidbody>().AddExplosionForce(addboomforce, boomPosition.position, 100);
    }

    private void OnDisable()
    {
        // Only local positions are restored; rotations left by physics are kept.
        head.transform.localPosition = headInitPos;
        leftArm.transform.localPosition = leftArmInitPos;
        leftLeg.transform.localPosition = leftLegInitPos;
        rightLeg.transform.localPosition = rightLegInitPos;
        rightArm.transform.localPosition = rightArmInitPos;

        // Destroy takes effect at the end of the frame, so these components still exist until
        // then.
        Destroy(leftArm.GetComponent<Rigidbody>());
        Destroy(leftLeg.GetComponent<Rigidbody>());
        Destroy(rightArm.GetComponent<Rigidbody>());
        Destroy(rightLeg.GetComponent<Rigidbody>());
        Destroy(head.GetComponent<Rigidbody>());
    }
}
