// Stand-in for the ByteDance/LGSDK real-name (age) verification and dev-kit pages: nobody is ever verified,
// and opening a protocol or privacy page only logs it.
using System;
using ByteDance.Union;
using UnityEngine;

public class LGSDKDevKit
{
    private class RealName : IRealNameService
    {
        public void CheckDeviceRealName(Action<bool, bool> onSuccess, Action<int, string> onFail)
        {
            onSuccess(false, false);
        }
    }

    public static IRealNameService RealNameService { get; } = new RealName();
}

namespace ByteDance.Union
{
    public interface IRealNameService
    {
        void CheckDeviceRealName(Action<bool, bool> onSuccess, Action<int, string> onFail);
    }

    public class LGRealNameRewardInfo
    {
    }

    public class LGAntiAddictionResult
    {
        public bool AutoPopup;
    }

    public abstract class LGAbsRealName
    {
        public static Action<bool, LGRealNameRewardInfo> GlobalRealNameSuccessCallback;
        public static Action<int, string> GlobalRealNameFailCallback;
        public static Action<LGAntiAddictionResult> GlobalAntiAddictionCallback;
    }
}

namespace ByteDance.Union.LGSDKDevKit
{
    public class DevKitBaseService
    {
        public static void OpenUserProtocol()
        {
            Debug.Log("[LGSDK] opened page: user protocol");
        }

        public static void OpenPrivacyProtocol()
        {
            Debug.Log("[LGSDK] opened page: privacy protocol");
        }

        public static void OpenIdentifyProtocol()
        {
            Debug.Log("[LGSDK] opened page: identify protocol");
        }
    }
}

namespace ByteDance.Union.PersonalPrivacySetting
{
    public class LGPersonalPrivacySettingService
    {
        public void OpenPersonalPrivacySettingsWindow()
        {
            Debug.Log("[LGSDK] opened page: personal privacy settings");
        }
    }
}
