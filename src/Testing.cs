/*
 * Builds a debug panel of buttons for trying SDK calls. Awake hides the template, initializes the
 * SDK, then adds one cloned button per action, each running a delegate that calls the SDK and logs
 * at error level. After all buttons exist, the container height is set from the button count. The
 * promotion-click button relies on data stored by the fetch button, so the fetch must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Testing : MonoBehaviour {
    public Transform rlButtons;
    public Button btnTemplate;

    private GameShowData mDisplayPushData;

    private int totalButton = 0;

    void Awake()
    {
        // Only clones are shown; AddButton activates each clone after it is configured.
        btnTemplate.gameObject.SetActive(false);
        GMGSDK.Init(new SDKCallbackImpl());
        this.AddButton("获取昵称", delegate () {
            this.PrintLog("昵称:" + GMGSDK.user.getNickName());
        });

        this.AddButton("获取渠道", delegate () {
            this.PrintLog("渠道:" + GMGSDK.user.getChannelId());
        });

        this.AddButton("获取UID", delegate () {
            this.PrintLog("UID:" + GMGSDK.user.getUid());
        });

        this.AddButton("获取兑换码", delegate () {
            GMGSDK.user.getCDKey(string.Empty);
        });


        this.AddButton("显示公告", delegate () {
            GMGSDK.user.getAdPage();
        });


        this.AddButton("显示邮箱", delegate () {
            GMGSDK.user.showMailDialog();
        });

        this.AddButton("调用计费", delegate () {

            GMGSDK.DoCharge(1, true, 100, 2, delegate (bool result) {
                if (result)
                {
                    Debug.LogError("计费成功");
                }
                else
                {
                    Debug.LogError("计费失败，GP计费需要GP框架，GP绑定信用卡，以及开启VPN,测试的话需要把你的GP账号添加到测试者账号中");
                }
            });

        });

        this.AddButton("发送GP统计", delegate () {
            GMGSDK.SendGPLog("category", "action", "label");
        });

        this.AddButton("获取原生广告数据", delegate () {
            GMGSDK.GetGamePromotionData(false, 1, delegate (System.Collections.Generic.List<GameShowData> datas) {
                if (datas == null || datas.Count == 0)
                {
                    Debug.LogError("没有获取到原生广告数据");
                    return;
                }

                for (int i = 0; i < datas.Count; i++)
                {
                    Debug.LogError(datas[i].id + "=>" + datas[i].packageName);
                }

                // The int overload of Random.Range excludes Count, so any index from 0 to Count -
                // 1 can be picked.
                mDisplayPushData = datas[UnityEngine.Random.Range(0, datas.Count)];

                GMGSDK.SendGamePromotionLog(1, mDisplayPushData.id); //展示原生广告
            });
        });

        this.AddButton("测试点击原生广告", delegate () {
            // Stays null until the fetch button's callback has received at least one entry.
            if (mDisplayPushData == null)
            {
                Debug.LogError("没有原生广告数据");
                return;
            }
            mDisplayPushData.clickEvt(1);
        });

        GMGSDK.SetIsVIP(false);

        // One callback is shared by all ad buttons. On success with IS_VIP it logs both the VIP
        // message and the success line. On failure, CD reports the remaining time and any other
        // code is logged by name.
        System.Action<bool, PushType, AdPlayResultCode, int> callback = delegate (bool result, PushType adType, AdPlayResultCode code, int cdTime)
        {
            if (result)
            {
                if (code == AdPlayResultCode.IS_VIP)
                {
                    this.PrintLog("当前是VIP用户，不需要播放广告");
                }
                this.PrintLog(adType + " 播放成功");
            }
            else
            {
                if (code == AdPlayResultCode.CD)
                {
                    this.PrintLog("当前广告处于CD中，还剩余时间:" + cdTime);
                }
                else
                {
                    this.PrintLog(adType + " 播放失败 原因:" + code);
                }
            }
        };

        // Creates ten buttons, for positions -5..-1 and 1..5; 0 is skipped.
        for (int i = -5; i < 6; i++)
        {
            if (i == 0)
            {
                continue;
            }
            // Copying into pos gives each delegate its own value. The for-loop variable is shared
            // across iterations, so capturing i would make every button use 6.
            int pos = i;
            AddButton("播放视频/视频" + pos, delegate () {
                GMGSDK.ShowAdAndVideo(pos, callback);

            });
        }
        this.AddButton("发送日志", delegate () {
            GMGSDK.SendStartGameLog();//上传游戏启动日志
            GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);//上传游戏内建日志
            GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);//上传玩家消费日志

            GMGSDK.SendPageLog(false, "主界面", "测试界面按钮", string.Empty);//上传游戏界面日志
        });





        RectTransform rlButtonsTf = this.rlButtons.GetComponent<RectTransform>();

        // Each button gets 100 units of height. Ten fixed buttons, ten ad buttons and the log
        // button make 21, so the height is 2100.
        rlButtonsTf.sizeDelta = new Vector2(rlButtonsTf.sizeDelta.x, this.totalButton * 100);

     


        PushType a = PushType.Left;
        if (a == PushType.Left)
        {
            Debug.LogError("Right");
        }
        else
        {
            Debug.LogError("Error");
        }


    }

    private void PrintLog(string messgae)
    {
        Debug.LogError(messgae);
    }

    /// <summary>
    /// Clones the template, wires the action, sets the label on the first child's Text, then
    /// activates the clone and parents it under rlButtons.
    /// </summary>
    private void AddButton(string btnTitle, System.Action onClick)
    {
        this.totalButton++;
        Button btn = UnityEngine.Object.Instantiate(this.btnTemplate);
        btn.onClick.AddListener(onClick.Invoke);
        Text btn_Text = btn.transform.GetChild(0).GetComponent<Text>();
        btn_Text.text = btnTitle;

        RectTransform btnTf = btn.GetComponent<RectTransform>();
        btn.gameObject.SetActive(true);

        btnTf.SetParent(this.rlButtons);
        // SetParent keeps world scale by default, so the clone's scale is reset to one after it
        // moves under the panel.
        btnTf.localScale = Vector3.one;
    }
}
