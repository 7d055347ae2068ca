/*
 * Manages one rewarded video ad at a time. It creates the SDK ad object, requests it, shows it and
 * disposes of it, and reports each stage as a JSON analytics event through
 * ThirdPartSdkMgr.EReport. The ad object and the loading flag are shared state: a non-null object
 * blocks new loads, and the loading flag blocks both loads and shows. Show and play callbacks are
 * attached only after a successful load. A close or a video error disposes of the object and
 * immediately loads a fresh vertical ad.
 */
using System;
using ByteDance.Union;

namespace ByteDance.Union
{
    public class Demo_RewardVideoAd : Singleton<Demo_RewardVideoAd>
    {
        const string TAG = "-RewardVideoAd-";

        /// <summary>
        /// Non-null from the moment a load starts until the load fails, the ad closes, a video
        /// error occurs or ReleaseAdObject runs; while it is set, LoadRewardVideoAd refuses to
        /// start another load.
        /// </summary>
        LGAbsRewardVideoAd _lgAbsRewardVideoAd;

        /// <summary>
        /// True from the LoadRewardAd call until the first load, cache or error callback; show
        /// requests return silently while it is set.
        /// </summary>
        private bool isLoadingAd = false;

        /// <summary>
        /// One-shot reward callback that ShowRewardAd sets and the first verified reward clears.
        /// </summary>
        Action m_WatchSuc;

        /// <summary>
        /// Maps a command id to an action. The load ids differ only in orientation (2 for the _h
        /// ids, 1 for the _v ids) and the express flag; both show ids show the current ad without
        /// setting a reward callback.
        /// </summary>
        public void FunctionDispatch(string itemNameId)
        {
            if (itemNameId == "load_reward_ad_h")
            {
                LoadRewardVideoAd(2, "YOUR_ANDROID_REWARD_AD_ID_H", "YOUR_IOS_REWARD_AD_ID_H");
                return;
            }

            if (itemNameId == "load_reward_ad_v")
            {
                LoadRewardVideoAd(1, "YOUR_ANDROID_REWARD_AD_ID_V", "YOUR_IOS_REWARD_AD_ID_V");
                return;
            }

            if (itemNameId == "load_express_reward_ad_h")
            {
                LoadRewardVideoAd(2, "YOUR_ANDROID_EXPRESS_REWARD_AD_ID_H", "YOUR_IOS_EXPRESS_REWARD_AD_ID_H", true);
                return;
            }

            if (itemNameId == "load_express_reward_ad_v")
            {
                LoadRewardVideoAd(1, "YOUR_ANDROID_EXPRESS_REWARD_AD_ID_V", "YOUR_IOS_EXPRESS_REWARD_AD_ID_V", true);
                return;
            }


            if (itemNameId == "show_reward_ad" || itemNameId == "show_express_reward_ad")
            {
                if (isLoadingAd)
                {
                    return;
                }
                if (_lgAbsRewardVideoAd == null)
                {
                    Log.E("请先加载广告");
                    return;
                }

                _lgAbsRewardVideoAd.ShowRewardAd();
                return;
            }
        }

        public void Load()
        {
            // Always requests the vertical, non-express ad; this is also the reload path after a
            // close or a video error.
            FunctionDispatch("load_reward_ad_v");
        }

        /// <summary>
        /// 开始加载激励广告
        /// </summary>
        /// <param name="orientation"></param>
        /// <param name="androidAdID"></param>
        /// <param name="iosAdId"></param>
        /// <param name="isExpressAd"></param>
        void LoadRewardVideoAd(int orientation, string androidAdID, string iosAdId, bool isExpressAd = false)
        {
            if (isLoadingAd)
            {
                UnityEngine.Debug.Log("广告正在加载中...");
                return;
            }
            if (_lgAbsRewardVideoAd != null)
            {
                UnityEngine.Debug.LogError("广告已经加载");
                return;
            }
            UnityEngine.Debug.Log("广告加载");
            _lgAbsRewardVideoAd = LGSDKAd.MediationAdService.CreateRewardVideoAd();
            // A failed load disposes of and clears the object, so a later Load can start over.
            _lgAbsRewardVideoAd.OnLoadError = (code, message) =>
            {
                isLoadingAd = false;
                UnityEngine.Debug.Log($"OnRewardVideoAdError-- code : {code}--message : {message}");
                ReleaseAdObject();
            };
            _lgAbsRewardVideoAd.OnRewardAdLoaded = () =>
            {
                isLoadingAd = false;
                UnityEngine.Debug.Log($"OnRewardVideoAdLoad");
                // Play callbacks are wired here, so they exist only for an ad that actually
                // loaded.
                RegisterRewardVideoAdInteractionListener();
                //获取上报字段
                var dic = DictionaryPool<string, object>.Get();
                dic.Add("ad_type", "激励视频");
                dic.Add("rit_id", 0);
                dic.Add("ad_code", 0);
                dic.Add("result", "成功");
                ThirdPartSdkMgr.EReport("ohayoo_game_send", dic);
                // The dictionary can go back to the pool at once because EReport has already
                // serialised it to a JSON string.
                DictionaryPool<string, object>.Release(dic);
            };
            _lgAbsRewardVideoAd.OnRewardAdCached = () =>
            {
                isLoadingAd = false;
                UnityEngine.Debug.Log($"OnRewardVideoAdLoad");
            };
            LGRewardVideoAdRequestParams lgRewardVideoAdRequestParams = new LGRewardVideoAdRequestParams();
            lgRewardVideoAdRequestParams.android_AdId = androidAdID;
            lgRewardVideoAdRequestParams.ios_AdId = iosAdId;
            lgRewardVideoAdRequestParams.videoPlayOrientation = orientation;
            lgRewardVideoAdRequestParams.userID = "user123";
            lgRewardVideoAdRequestParams.rewardName = "金币";
            lgRewardVideoAdRequestParams.rewardAmount = 5;
            lgRewardVideoAdRequestParams.mediaExtra = "media_extra";
            _lgAbsRewardVideoAd.LoadRewardAd(lgRewardVideoAdRequestParams);
            // Set after the request is issued; until a load callback clears it, both load and show
            // calls return early.
            isLoadingAd = true;

            //获取上报字段
            var dic = DictionaryPool<string, object>.Get();
            dic.Add("ad_type", "激励视频");
            dic.Add("rit_id", 0);
            ThirdPartSdkMgr.EReport("ohayoo_game_request", dic);
            DictionaryPool<string, object>.Release(dic);
        }

        /// <summary>
        /// 监听播放回调
        /// </summary>
        private void RegisterRewardVideoAdInteractionListener()
        {
            if (_lgAbsRewardVideoAd == null)
            {
                UnityEngine.Debug.Log(
                    "RegisterRewardVideoAdInteractionListener Error : _lgAbsRewardVideoAd is null");
                return;
            }

            _lgAbsRewardVideoAd.OnAdShow_Interaction = OnRewardedAdShow;
            _lgAbsRewardVideoAd.OnAdClose_Interaction = OnRewardedAdClosed;
            _lgAbsRewardVideoAd.OnVideoError_Interaction = OnVideoError;
            _lgAbsRewardVideoAd.OnRewardAdVerify_Interaction = OnRewardVerify;
            _lgAbsRewardVideoAd.OnAdClick_Interaction = OnRewardClick;
        }

        private void OnRewardedAdShow()
        {
            UnityEngine.Debug.Log("onRewardedAdShow");
            //获取上报字段
            var dic = DictionaryPool<string, object>.Get();
            dic.Add("ad_type", "激励视频");
            dic.Add("ad_position", "buff");
            dic.Add("ad_position_type", "buff_movespeedup");
            dic.Add("rit_id", 0);
            ThirdPartSdkMgr.EReport("ohayoo_game_show", dic);
            DictionaryPool<string, object>.Release(dic);
        }

        private void OnRewardClick()
        {
            UnityEngine.Debug.Log("onRewardClick");
        }

        private void OnRewardedAdClosed()
        {
            UnityEngine.Debug.Log("onRewardedAdClosed");
            // Disposing first is required, because LoadRewardVideoAd refuses to start while the
            // old object is still set.
            ReleaseAdObject();
            Load();
        }

        private void OnVideoError()
        {
            UnityEngine.Debug.Log("onVideoError");
            ReleaseAdObject();
            Load();
        }

        private void OnRewardVerify(bool rewardVerify, float rewardAmount, string rewardName)
        {
            UnityEngine.Debug.Log(
                "OnRewardVerify : rewardVerify = " + rewardVerify + "--rewardAmount = " + rewardAmount +
                "--rewardName = " + rewardName);
            // Only a verified reward runs and clears the callback; an unverified one leaves it
            // pending for a later verified reward.
            if (rewardVerify)
            {
                m_WatchSuc?.Invoke();
                m_WatchSuc = null;
            }

            //获取上报字段
            var dic = DictionaryPool<string, object>.Get();
            dic.Add("ad_type", "激励视频");
            dic.Add("ad_position", "buff");
            dic.Add("ad_position_type", "buff_movespeedup");
            dic.Add("rit_id", 0);
            // The show-end event is sent whether or not the reward was verified, with the result
            // field telling them apart.
            dic.Add("result", rewardVerify ? "成功" : "失败");
            ThirdPartSdkMgr.EReport("ohayoo_game_show_end", dic);
            DictionaryPool<string, object>.Release(dic);
        }

        private void Android_OnVideoComplete()
        {
            UnityEngine.Debug.Log("onVideoComplete");
        }

        private void Android_OnSkippedVideo()
        {
            UnityEngine.Debug.Log("onSkippedVideo");
        }


        public void ReleaseAdObject()
        {
            // Does nothing when no ad object exists, so repeated calls dispose of the object only
            // once.
            if (_lgAbsRewardVideoAd != null)
            {
                _lgAbsRewardVideoAd.Dispose();
                _lgAbsRewardVideoAd = null;
            }
        }

        public void ShowRewardAd(Action watchSuc)
        {
            if (isLoadingAd)
            {
                return;
            }
            // The callback is stored before the null check and replaces any earlier one, so it
            // stays pending and runs on the next verified reward even when this call finds no ad
            // to show.
            m_WatchSuc = watchSuc;
            if (_lgAbsRewardVideoAd == null)
            {
                Log.E("请先加载广告");
                return;
            }
            _lgAbsRewardVideoAd.ShowRewardAd();
        }
    }
}
