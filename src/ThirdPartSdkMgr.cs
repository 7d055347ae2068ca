/*
 * Static helpers that send analytics events and route rewarded-ad load and show requests to the
 * Demo_RewardVideoAd singleton.
 */
using System;
using System.Collections.Generic;
using ByteDance.Union;

public class ThirdPartSdkMgr
{
    public void InitOhayooSdk()
    {
    }

    /// <summary>
    /// Serialises the properties to JSON before sending, so callers can return a pooled dictionary
    /// as soon as this returns.
    /// </summary>
    public static void EReport(string eventName, Dictionary<string, object> property)
    {
        var str = Json.Serialize(property);
        LGSDKCore.AppLogService.OnEventV3(eventName, str);
    }

    /// <summary>
    /// The click event is reported before the show request, even when no ad is ready.
    /// </summary>
    public static void ShowAd(Action watchSuc)
    {
        var dic = DictionaryPool<string, object>.Get();
        dic.Add("ad_type", "激励视频");
        dic.Add("ad_position", "buff");
        dic.Add("ad_position_type", "buff_movespeedup");
        dic.Add("rit_id", 0);
        EReport("ohayoo_game_button_click", dic);
        DictionaryPool<string, object>.Release(dic);
        Singleton<Demo_RewardVideoAd>.instance.ShowRewardAd(watchSuc);
    }

    public static void LoadAd()
    {
        Singleton<Demo_RewardVideoAd>.instance.Load();
    }
}
