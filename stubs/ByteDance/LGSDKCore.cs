// Stand-in for the ByteDance/LGSDK core: Init succeeds at once with device ids it makes; analytics events are logged.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace ByteDance.Union
{
    public class LGInitSuccessInfo
    {
        public string DeviceID;
        public string InstallID;
        public string SsID;
        public string UserUniqueID;
    }

    public interface IAppLogService
    {
        void OnEventV3(string eventName, string paramsJson);
    }

    public class LGSDKCore
    {
        private class AppLog : IAppLogService
        {
            public void OnEventV3(string eventName, string paramsJson)
            {
                Debug.Log("[AppLog] " + eventName + " " + paramsJson);
            }
        }

        public static IAppLogService AppLogService { get; } = new AppLog();

        public static void Init(Action<LGInitSuccessInfo> onSuccess, Action<int, string> onFail)
        {
            onSuccess(new LGInitSuccessInfo
            {
                DeviceID = Guid.NewGuid().ToString(),
                InstallID = Guid.NewGuid().ToString(),
                SsID = Guid.NewGuid().ToString(),
                UserUniqueID = Guid.NewGuid().ToString()
            });
        }
    }

    public static class Log
    {
        public static void D(string msg)
        {
            Debug.Log(msg);
        }

        public static void E(string msg)
        {
            Debug.LogError(msg);
        }
    }

    public static class Json
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object obj)
        {
            return JsonSerializer.Serialize(obj, s_Options);
        }
    }
}
