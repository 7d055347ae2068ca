// Stand-in for the ByteDance/LGSDK mediation reward video ad: a load is answered on the next frame (loaded, cached);
// showing a loaded ad plays it at once (shown, reward verified with the request's reward, closed).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public class LGRewardVideoAdRequestParams
    {
        public string android_AdId;
        public string ios_AdId;
        public int videoPlayOrientation;
        public string userID;
        public string rewardName;
        public int rewardAmount;
        public string mediaExtra;
    }

    public abstract class LGAbsRewardVideoAd : IDisposable
    {
        public Action<int, string> OnLoadError;
        public Action OnRewardAdLoaded;
        public Action OnRewardAdCached;
        public Action OnAdShow_Interaction;
        public Action OnAdClick_Interaction;
        public Action OnAdClose_Interaction;
        public Action OnVideoError_Interaction;
        public Action<bool, float, string> OnRewardAdVerify_Interaction;

        public abstract void LoadRewardAd(LGRewardVideoAdRequestParams requestParams);
        public abstract void ShowRewardAd();
        public abstract void Dispose();
    }

    public interface IMediationAdService
    {
        LGAbsRewardVideoAd CreateRewardVideoAd();
    }

    public class LGSDKAd
    {
        private class MediationAd : IMediationAdService
        {
            public LGAbsRewardVideoAd CreateRewardVideoAd()
            {
                return new RewardVideoAd();
            }
        }

        public static IMediationAdService MediationAdService { get; } = new MediationAd();
    }

    internal class RewardVideoAd : LGAbsRewardVideoAd
    {
        private LGRewardVideoAdRequestParams m_Request;
        private bool m_Loaded;

        public override void LoadRewardAd(LGRewardVideoAdRequestParams requestParams)
        {
            m_Request = requestParams;
            SdkCallbackRunner.Post(() =>
            {
                if (m_Request == requestParams)
                {
                    m_Loaded = true;
                    OnRewardAdLoaded?.Invoke();
                    OnRewardAdCached?.Invoke();
                }
            });
        }

        public override void ShowRewardAd()
        {
            if (!m_Loaded)
            {
                OnVideoError_Interaction?.Invoke();
                return;
            }
            var request = m_Request;
            OnAdShow_Interaction?.Invoke();
            OnRewardAdVerify_Interaction?.Invoke(true, request.rewardAmount, request.rewardName);
            OnAdClose_Interaction?.Invoke();
        }

        public override void Dispose()
        {
            m_Request = null;
            m_Loaded = false;
        }
    }

    internal class SdkCallbackRunner : MonoBehaviour
    {
        private static SdkCallbackRunner s_Instance;
        private static List<Action> s_Pending = new List<Action>();

        internal static void Post(Action callback)
        {
            if (s_Instance == null)
            {
                s_Pending.Clear();
                s_Instance = new GameObject("[LGSDK]").AddComponent<SdkCallbackRunner>();
            }
            s_Pending.Add(callback);
        }

        private void Update()
        {
            var due = s_Pending;
            s_Pending = new List<Action>();
            foreach (var callback in due)
            {
                callback();
            }
        }
    }
}
