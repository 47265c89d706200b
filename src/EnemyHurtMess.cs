/*
 * Keeps a UI hurt popup pinned above a target Transform. Each frame it projects the target's
 * position, raised by addY, through the main camera to screen space, then back into world space
 * through the UI camera. SetPostion must be called before Start runs, because Start reads TF. Once
 * life seconds have passed, a popup with isMove set floats up by moveY; any other popup fades its
 * image and text out over destroyTime.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EnemyHurtMess : MonoBehaviour
{
    public GameObject textObj;
    public float life;
    float curLife;
    public Vector3 enemyVet;
    public float addY = 0.2f;
    float vetY, vetX, vetZ;
    public bool ishide;
    public float destroyTime;
    public bool isMove;
    bool isStopUpdate;
    private Vector3 headPot;
    public float moveY;
    private Transform TF;

    public void SetPostion(Transform tf)
    {
        TF = tf;
    }
    void Start()
    {
        isStopUpdate = false;
        curLife = life;
        ishide = true;
        headPot = new Vector3(TF.position.x, TF.position.y + addY, TF.position.z);
        enemyVet = CameraManager.instance.mainCameraTf.WorldToScreenPoint(headPot);
        enemyVet = new Vector3(enemyVet.x, enemyVet.y, enemyVet.z);
        enemyVet = GameManager.instance.UICamera.ScreenToWorldPoint(enemyVet);
        // vetY is captured once here; popups without isMove keep this height while following the
        // target's X.
        vetY = enemyVet.y;
    }
    void Update()
    {
        if (TF == null || CameraManager.instance == null)
        {
            return;
        }
        headPot = new Vector3(TF.position.x, TF.position.y + addY, TF.position.z);
        enemyVet = CameraManager.instance.mainCameraTf.WorldToScreenPoint(headPot);
        enemyVet = new Vector3(enemyVet.x, enemyVet.y, enemyVet.z);
        enemyVet = GameManager.instance.UICamera.ScreenToWorldPoint(enemyVet);
        enemyVet.z = 1;

        // At normal speed this uses scaled time; otherwise it uses unscaled time, so popups still
        // expire during pauses or slow motion.
        if(Time.timeScale == 1){
            curLife -= Time.deltaTime;
        }else{
            curLife -= Time.unscaledDeltaTime;
        }
        if (curLife < 0)
        {
            vetX = enemyVet.x;
            vetZ = enemyVet.z;
            // isStopUpdate makes the rise tween start only once. Clearing ishide also stops moving
            // popups from ever fading.
            if (isMove && !isStopUpdate)
            {
                isStopUpdate = true;
                ishide = false;
                transform.DOMoveY(transform.position.y + moveY, 0.5f);
            }
            if (ishide)
            {
                ishide = false;
                gameObject.GetComponent<Image>().DOFade(0, destroyTime);
                textObj.gameObject.GetComponent<Text>().DOFade(0, destroyTime);
            }
        }
    
        // Moving popups keep their own Y so the DOMoveY tween is not overwritten, while X and Z
        // still track the target.
        if (isMove)
        {
            transform.position = new Vector3(enemyVet.x, transform.position.y, enemyVet.z);
        }
        else
        {
            transform.position = new Vector3(enemyVet.x, vetY, enemyVet.z);
        }
    }
}
