/*
 * Launches a thrown projectile along the camera's facing direction as soon as it is enabled, then
 * handles its first meaningful trigger contact. OnTriggerEnter sorts each contact by layer and
 * tag. A recognised target spawns a pooled impact effect, some tags also tell the struck object to
 * react, and the projectile then destroys itself. Contacts on other layers, or ground-layer
 * contacts with unrecognised tags, reset the guard flag and leave the projectile flying, so a
 * later contact can still be handled.
 */
using DG.Tweening;
using UnityEngine;

public class LiudanFire : MonoBehaviour
{
    private Rigidbody rigidbody;
    /// <summary>
    /// Impulse strength applied once on enable; with ForceMode.Impulse the velocity change equals
    /// this value divided by the body's mass, along the camera's forward direction.
    /// </summary>
    public float throwForce;
    /// <summary>
    /// Latches on the first handled contact, so other triggers entered before the deferred Destroy
    /// takes effect at the end of the frame are ignored.
    /// </summary>
    private bool IsCollision;
    private bool IsFirst = true;

    /// <summary>
    /// Runs on every activation, so each time the object is enabled it is thrown from its current
    /// position.
    /// </summary>
    private void OnEnable()
    {
        Fly();
    }

    private void Fly()
    {
        // The camera direction is read only at the moment of throwing, so later camera turns do
        // not steer the projectile.
        GetComponent<Rigidbody>().AddForce(CameraManager.instance.curTransform.forward * throwForce, ForceMode.Impulse);
    }

    public void OnTriggerEnter(Collider obj)
    {
        if (IsCollision)
            return;

        IsCollision = true;
              
        if (obj.gameObject.layer == ConstData.EnemyLayer)
        {
            // Enemy hits only spawn the impact effect here; this method passes no damage to the
            // enemy.
            ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
        }
        else if (obj.gameObject.layer == ConstData.GroundLayer)
        {
            if (obj.CompareTag(ConstData.GroundTag))
            {
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
            }
            else if (obj.CompareTag(ConstData.OilBoxTag))
            {
                // The OilBox component is looked up on the parent chain first, then on the
                // collider itself, and the damage is taken from the current gun's configured
                // damage.
                if (obj.GetComponentInParent<OilBox>() != null)
                {
                    obj.GetComponentInParent<OilBox>().ReceiveAttack(CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }
                else if (obj.GetComponent<OilBox>() != null)
                {
                    obj.GetComponent<OilBox>().ReceiveAttack(CameraManager.instance.playerGun.curGunProperty.gunData.damage);
                }
                // Counted for every oil-box-tagged contact, whether or not an OilBox component was
                // found.
                TaskManager.instence.curShotOildrumNum++;
            }
            else if (obj.CompareTag(ConstData.IronTag))
            {
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
            }
            else if (obj.CompareTag(ConstData.BarrelTag))
            {
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
                ResourcePool.Instance.Spawn(GameManager.instance.barrelHitEffect, transform.position, Quaternion.identity);
                // The box is told to die only if it has a WoodenBox component; the effects spawn
                // either way.
                if (obj.transform.GetComponent<WoodenBox>() != null)
                {
                    obj.transform.GetComponent<WoodenBox>().SetDead();
                }
            }
            else if (obj.CompareTag(ConstData.BookTag))
            {
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
                ResourcePool.Instance.Spawn(GameManager.instance.bookHitEffect, transform.position, Quaternion.identity);
            }
            else if (obj.CompareTag(ConstData.GlassTag) || obj.CompareTag(ConstData.BoLiTag))
            {
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
            }
            else if (obj.CompareTag(ConstData.SceneItemTag))
            {
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
                if (obj.transform.GetComponent<SceneItem>() != null)
                {
                    obj.transform.GetComponent<SceneItem>().SetDead();
                }
            }
            else if (obj.CompareTag(ConstData.FlyBullet))
            {
                // No impact effect is spawned for this tag, and curShotVenomNum is incremented
                // even when no FlyBullet component is present.
                if (obj.GetComponent<FlyBullet>() != null)
                {
                    obj.GetComponent<FlyBullet>().SetDead();
                }
                TaskManager.instence.curShotVenomNum++;
            }
            else if (obj.CompareTag(ConstData.ETower))
            {                
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
                // The ElectricTower component is expected on the collider's parent, not on the
                // collider itself.
                obj.transform.parent.transform.GetComponent<ElectricTower>().SetElectircActive();
            }
            else if (obj.CompareTag(ConstData.Windmill))
            {                
                ResourcePool.Instance.Spawn(GameManager.instance.LiudanbulletHoleEffect, transform.position, Quaternion.identity);
                obj.transform.GetComponent<Windmill>().SetRotate();
            }
            else
            {
                // For an unrecognised ground-layer tag, the latch is cleared and the projectile
                // keeps flying, so a later contact can still be handled.
                IsCollision = false;
                return;
            }
        }
        else
        {
            IsCollision = false;
            return;
        }        
        // Only the handled branches above reach this line, and each of them consumes the
        // projectile.
        Destroy(gameObject);
    }
}
