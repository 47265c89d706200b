// Stand-in for the GMGSDK ad, billing and analytics SDK: the callback interface the game
// implements, the SDK's data classes and its ad enums (only the members the game names).
using System;
using System.Collections.Generic;

/// <summary>What the SDK asks of the game; the game hands an implementation to GMGSDK.Init.</summary>
public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);

    void UseUIMode(int modeId);

    string GetUserData();

    void OnMailCountChanged(int count);

    int GetGameLevel(bool isMax);

    int GetMaxScore();

    void JumpPage(string data);

    void ShowTips(string tip);
}

/// <summary>A reward item sent by the SDK's server.</summary>
public class GRewardItem
{
}

/// <summary>One native promotion (cross-promoted game) entry.</summary>
public class GameShowData
{
    public int id;
    public string packageName;

    /// <summary>Reports a click on this promotion; the stand-in only prints it.</summary>
    public void clickEvt(int pos)
    {
        Console.WriteLine("GMGSDK GameShowData.clickEvt id=" + id + " pos=" + pos);
    }
}

/// <summary>The kind of ad the SDK showed.</summary>
public enum PushType
{
    Video,
    Popup,
    Left
}

/// <summary>The outcome of an ad play, as the SDK reports it.</summary>
public enum AdPlayResultCode
{
    AD_PLAY_SUCCEED,
    AD_PLAY_ERROR,
    AD_PLAY_CANCELLED,
    AD_PLAY_NETWORK_INVALID,
    AD_PLAY_GLOBAL_GUARD,
    AD_PLAY_LACK_OF_COIN,
    AD_PLAY_NOT_NETWORK,
    AD_PLAY_ADVERTISING_OVERFLOW,
    IS_VIP,
    CD,
    FINISHED,
    LIMIT_REACHED,
    NOT_AVAILABLE,
    PROHIBIT_EXIST_MAXCOUNT_DAILY,
    PLAY_UNACTIVATED,
    ExceptionCapping,
    ADPlayOverCap,
    ADClosed
}
