/*
 * Shows the head-kill badge and kill counter during play. It hides itself after durationTime
 * seconds without a new kill, or once the role is hurt. The kill count lives in GamePanel.killnum:
 * ShowHeadKillMgDoThisng adds to it and spins the badge only on the first kill, SetShowKillNum
 * draws the number and restarts the timer, and SetBackHeadKillMg zeroes the count and deactivates
 * the object. isCanBack is set when an animation finishes, and a hurt flag is acted on only after
 * that.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ShowHeadKillImg : MonoBehaviour
{
    private Transform tf;
    public Transform headKilliMg;
    public Vector3 headKillMgScale;
    public Vector3 headKillMgRotate;
    private Vector3 curHeadKillMgRotate;
    public float doScaleTime;
    public float doRotateTime;

    /// <summary>
    /// 击杀个数
    /// </summary>
    public Transform killNumberObjTranPra;
    public float durationTime;
    private float lastTimer;

    public Image[] killNumbers;

    public Vector3 killNumScale;
    private Vector3 curkillNumScale;
    public float killNumScaleTime;

    private bool isCanBack;


     void OnEnable()
    {
        curkillNumScale = killNumberObjTranPra.localScale;
        lastTimer = 0;
        headKilliMg.localScale = new Vector3(1f, 1f, 1f);
    }
     void Start()
    {
        tf = transform;
        curHeadKillMgRotate = headKilliMg.localEulerAngles;
        // Endless pulse between scale 1 and 1.1. SetUpdate(true) keeps it independent of
        // Time.timeScale.
        tf.DOScale( new Vector3(1.1f, 1.1f, 1.1f), 0.5f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);


    }


    void Update()
    {
        lastTimer += Time.deltaTime;
        if (lastTimer>= durationTime)
        {
            GamePanel.instance.killnum = 0;
            SetBackHeadKillMg();
        }
        // roleIsHurt stays set until isCanBack becomes true, so a hit during an animation hides
        // the badge only once that animation ends.
        if(GamePanel.instance.roleIsHurt&&isCanBack)
        {
            isCanBack = false;
            GamePanel.instance.roleIsHurt = false;
            SetBackHeadKillMg();
        }
    }

    public void ShowHeadKillMgDoThisng()
    {
        GamePanel.instance.killnum += 1;
        // Only the first kill of a streak spins the badge: three linear turns by headKillMgRotate,
        // then a quick shrink to 0.5 and back before isCanBack is set.
        if (GamePanel.instance.killnum <= 1)
        {
            headKilliMg.DOScale(headKillMgScale, doScaleTime).SetUpdate(true);
            headKilliMg.DOLocalRotate(curHeadKillMgRotate+headKillMgRotate, doRotateTime, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(3, LoopType.Restart).SetUpdate(true).OnComplete(()=>
            {


                headKilliMg.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.05f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                {
                    isCanBack = true;

                });



            });
           

        }

    }
    public void SetShowKillNum(int num, Sprite[] sprites)
    {
        lastTimer = 0;
        string numStr = num.ToString();
        char[] nums = numStr.ToCharArray();
        for (int i = 0; i < nums.Length; i++)
        {
            // Subtracting 48, the character code of '0', turns each digit into a sprite index. For
            // example, num 12 puts sprites[1] and sprites[2] into the first two images. num must
            // have no more digits than killNumbers has images.
            var u = nums[i] - 48;
            killNumbers[i].gameObject.SetActive(true);
            killNumbers[i].sprite = sprites[u];
        }
        // Pops the counter up to killNumScale and back to the scale saved in OnEnable, then allows
        // hiding.
        killNumberObjTranPra.DOScale(killNumScale, killNumScaleTime).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
        {
            killNumberObjTranPra.DOScale(curkillNumScale, killNumScaleTime).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(()=> 
            {

                isCanBack = true;
            });

        });
    }
    public void SetBackHeadKillMg()
    {
        GamePanel.instance.killnum = 0;
        for (int i = 0; i < killNumbers.Length; i++)
        {
            killNumbers[i].gameObject.SetActive(false);

        }
        // Deactivating means OnEnable resets the timer and badge scale the next time it is shown.
        gameObject.SetActive(false);
    }
    
 }
