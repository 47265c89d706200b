/*
 * Persistent entry point to the SDK. Awake stores the static instance, keeps it across scenes,
 * initializes the SDK with SDKCallbackImpl and sends the start-game log. The public methods each
 * forward to SDK user-info, charge, ad or log calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDKManager : MonoBehaviour {
   public static SDKManager instance;
   void Awake()
    {
        // A later SDKManager's Awake overwrites this static reference and initializes the SDK
        // again.
        instance = this;
        DontDestroyOnLoad(this);
        GMGSDK.Init(new SDKCallbackImpl());
        GMGSDK.SendStartGameLog();//上传游戏启动日志
    }
    private void PrintLog(string messgae)
    {
        Debug.LogError(messgae);
    }
    public void GetNickName()//获取昵称
    {
        // The returned value is discarded here, whereas Testing logs it. The same applies to the
        // channel and uid getters.
        GMGSDK.user.getNickName();
    }
    public void GetChannelId()//获取渠道
    {
        GMGSDK.user.getChannelId();
    }
    public void GetUid()//获取Uid
    {
        GMGSDK.user.getUid();
    }
    public void GetPay(int cId,bool isBuyItem,int itemIdFor,int consumePath)//发计费
    {
        // The result delegate only logs success or failure; no game state changes on either
        // outcome.
        GMGSDK.DoCharge(cId, isBuyItem, itemIdFor, consumePath, delegate (bool result) {
             if (result)
             {
                 Debug.LogError("计费成功");
             }
             else
             {
                 Debug.LogError("计费失败，GP计费需要GP框架，GP绑定信用卡，以及开启VPN,测试的话需要把你的GP账号添加到测试者账号中");
            }
        });
    }
    public void GetShowADAndVideo(int pos)
    {
        GMGSDK.ShowAdAndVideo(pos, callback);
    }
    //发送日志
    public void SetLog()
    {
        GMGSDK.SendStartGameLog();//上传游戏启动日志

        // Sends the same fixed sample arguments as the log button in Testing.
        GMGSDK.SendGameOverLog(false, 1, 1000, 2999, 20, 100);//上传游戏内建日志

        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);//上传玩家消费日志

        GMGSDK.SendPageLog(false, "主界面", "测试界面按钮", string.Empty);//上传游戏界面日志

    }
    private System.Action<bool, PushType, AdPlayResultCode,int> callback;
}
