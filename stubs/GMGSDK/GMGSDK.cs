// Stand-in for the GMGSDK ad, billing and analytics SDK, which cannot be had outside the game.
// It takes no money and plays no ads: DoCharge answers unpaid, ShowAdAndVideo answers at once
// that the video was watched to the end, and every log call prints one line to the console.
using System;
using System.Collections.Generic;

public static class GMGSDK
{
    /// <summary>The user API (nickname, channel, uid, mail ...); it answers empty values.</summary>
    public static readonly User user = new User();

    public static void Init(SDKCallback callback)
    {
        Console.WriteLine("GMGSDK.Init");
    }

    /// <summary>Billing: takes no money and always answers unpaid.</summary>
    public static void DoCharge(int chargeId, bool isBuyItem, int itemIdFor, int consumePath, Action<bool> callback)
    {
        Console.WriteLine("GMGSDK.DoCharge chargeId=" + chargeId + " isBuyItem=" + isBuyItem + " itemIdFor=" + itemIdFor + " consumePath=" + consumePath);
        callback(false);
    }

    /// <summary>Plays no ad: answers at once a video shown to the end (result, type, code, cd time).</summary>
    public static void ShowAdAndVideo(int pos, Action<bool, PushType, AdPlayResultCode, int> callback)
    {
        Console.WriteLine("GMGSDK.ShowAdAndVideo pos=" + pos);
        callback?.Invoke(true, PushType.Video, AdPlayResultCode.AD_PLAY_SUCCEED, 0);
    }

    /// <summary>Nothing is shared: answers false.</summary>
    public static void ShareFacebook(Action<bool> callback)
    {
        Console.WriteLine("GMGSDK.ShareFacebook");
        callback(false);
    }

    /// <summary>Native promotion data: answers an empty list.</summary>
    public static void GetGamePromotionData(bool isRefresh, int count, Action<List<GameShowData>> callback)
    {
        Console.WriteLine("GMGSDK.GetGamePromotionData isRefresh=" + isRefresh + " count=" + count);
        callback(new List<GameShowData>());
    }

    public static void SetIsVIP(bool isVIP)
    {
        Console.WriteLine("GMGSDK.SetIsVIP " + isVIP);
    }

    public static void SendStartGameLog()
    {
        Console.WriteLine("GMGSDK.SendStartGameLog");
    }

    public static void SendGameOverLog(bool isWin, int level, float playTime, float score, int killCount, int reward)
    {
        Console.WriteLine("GMGSDK.SendGameOverLog isWin=" + isWin + " level=" + level + " playTime=" + playTime + " score=" + score + " killCount=" + killCount + " reward=" + reward);
    }

    public static void SendConsumeLog(bool isGain, int currencyType, int count, int itemId, int consumePath)
    {
        Console.WriteLine("GMGSDK.SendConsumeLog isGain=" + isGain + " currencyType=" + currencyType + " count=" + count + " itemId=" + itemId + " consumePath=" + consumePath);
    }

    public static void SendPageLog(bool isOpen, string fromPage, string toPage, string action)
    {
        Console.WriteLine("GMGSDK.SendPageLog isOpen=" + isOpen + " from=" + fromPage + " to=" + toPage + " action=" + action);
    }

    public static void SendGPLog(string category, string action, string label)
    {
        Console.WriteLine("GMGSDK.SendGPLog category=" + category + " action=" + action + " label=" + label);
    }

    public static void SendGamePromotionLog(int logType, int id)
    {
        Console.WriteLine("GMGSDK.SendGamePromotionLog logType=" + logType + " id=" + id);
    }

    /// <summary>The SDK's user API; every call answers an empty value.</summary>
    public class User
    {
        public string getNickName()
        {
            return string.Empty;
        }

        public string getChannelId()
        {
            return string.Empty;
        }

        public string getUid()
        {
            return string.Empty;
        }

        public void getCDKey(string key)
        {
            Console.WriteLine("GMGSDK.user.getCDKey " + key);
        }

        public void getAdPage()
        {
            Console.WriteLine("GMGSDK.user.getAdPage");
        }

        public void showMailDialog()
        {
            Console.WriteLine("GMGSDK.user.showMailDialog");
        }
    }
}
