/*
 * Keeps a hostage's health bar on the UI canvas above a tracked transform and alternates two
 * speech bubbles. SetPostion must be called before Start, because Start reads that transform's
 * position. Each frame, the point half a unit above the target is projected through the main
 * camera to the screen and back through the UI camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class HostageBlood : MonoBehaviour
{
    public float time;
    private float curTime;
    private Vector3 headPot;         //  头顶的位置
    private Vector3 enemyVet;
    private float vetY;
    public Transform blood;

    public GameObject[] helpTalk;
    private bool flag;
    private Transform TF;
    private RaycastHit hitInfo;

    private void Start()
    {
        flag = true;
        curTime = time;
        headPot = new Vector3(TF.position.x, TF.position.y + .5f, TF.position.z);
        enemyVet = CameraManager.instance.mainCameraTf.WorldToScreenPoint(headPot);
        enemyVet = new Vector3(enemyVet.x, enemyVet.y, enemyVet.z);
        enemyVet = GameManager.instance.UICamera.ScreenToWorldPoint(enemyVet);
        enemyVet.z = 1;
        vetY = enemyVet.y;
    }

    public void SetPostion(Transform tf)
    {
        TF = tf;
    }

    private void Update()
    {
        // Runs before the null check, so the bar width still follows the hostage even when no
        // target is set.
        SetHodtageBlood();
        if (TF == null)
        {
            return;
        }
        headPot = new Vector3(TF.position.x, TF.position.y + .5f, TF.position.z);
        enemyVet = CameraManager.instance.mainCameraTf.WorldToScreenPoint(headPot);
        enemyVet = new Vector3(enemyVet.x, enemyVet.y, enemyVet.z);
        enemyVet = GameManager.instance.UICamera.ScreenToWorldPoint(enemyVet);
        // Places the bar one unit above the projected point in UI world space.
        transform.position = new Vector3(enemyVet.x, enemyVet.y + 1, enemyVet.z);
        if (Time.timeScale == 1)
        {
            curTime -= Time.deltaTime;
        }
        else
        {
            curTime -= Time.deltaTime;
        }
        // When the countdown passes zero, it restarts from time and flag flips. True shows
        // helpTalk[0] and false shows helpTalk[1], so at least two entries are needed.
        if (curTime < 0)
        {
            curTime = time;
            flag = !flag;

            for (int i = 0; i < helpTalk.Length; i++)
            {
                if (flag)
                {
                    helpTalk[0].SetActive(true);
                    helpTalk[1].SetActive(false);
                }
                else
                {
                    helpTalk[1].SetActive(true);
                    helpTalk[0].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 判断人物是否出当前画面
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public bool IsInView(Vector3 worldPos, Transform enemy)
    {
        // Returns false when a ray from the camera toward worldPos first hits something off the
        // enemy layer, or something whose parent Enemy is not the given one. A ray that hits
        // nothing does not rule the point out. The point must then lie in front of the camera
        // (positive dot) and inside the 0 to 1 viewport range on both axes.
        Transform camTransform = CameraManager.instance.curTransform.transform;
        Vector3 dir = (worldPos - camTransform.position).normalized;
        if (Physics.Raycast(camTransform.position, dir, out hitInfo))
        {
            var target = hitInfo.collider.gameObject.transform;
            if (target.gameObject.layer != ConstData.EnemyLayer || target.GetComponentInParent<Enemy>() != enemy)
            {
                return false;
            }
        }

        Vector2 viewPos = CameraManager.instance.mainCameraTf.WorldToViewportPoint(worldPos);

        float dot = Vector3.Dot(camTransform.forward, dir);
        if (dot > 0 && viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置人质血条
    /// </summary>
    public void SetHodtageBlood()
    {
        if (Hostage.Instance == null)
        {
            return;
        }
        // The width is the health fraction times 70, at a fixed height of 6: full health gives 70,
        // and zero health gives 0.
        blood.GetComponent<RectTransform>().sizeDelta = new Vector2(Hostage.Instance.curHp / Hostage.Instance.HP * 70, 6);
    }
}
