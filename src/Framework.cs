/*
 * Unity entry component that sequences startup and drives per-frame updates. Awake sets up the
 * shared modules and shows the loading window, then starts the SDK after a delayed task. SDK init
 * success initializes and starts the game, and a real-name check hides the loading window once the
 * device is verified. Update fans frame ticks out to managers and broadcasts once per accumulated
 * second. Player data is saved on focus change, pause and quit.
 */
using System;
using ByteDance.Union;
using UnityEngine;


public class Framework : MonoBehaviour
{
    public Camera mainCamera;
    public Camera uiCamera;
    public CanvasManager canvasManager;
    public GameGlobal gameGlobal;

    public static Framework instance;

    private bool m_Wait = false;
    private float m_Timer = 0;
    void Awake()
    {
        GameCommonModuleInit();
        UIBase<GUIMonoLoading, GUIWndLoading>.instance.ShowWnd();
        // The SDK is started through a delayed task, so the loading window shows before init.
        TaskMgr.instance.ExcuteDelayTask(() =>
        {
            EnableMelravanSDK();
        }, 3);
    }

    private void EnableMelravanSDK()
    {
        LGAbsRealName.GlobalRealNameFailCallback = (int error, string errMsg) =>
        {
            Debug.Log("RealNameVerified OnFail:" + error + ",errMsg:" + errMsg);
        };
        LGAbsRealName.GlobalRealNameSuccessCallback = (bool isAdult, LGRealNameRewardInfo info) =>
        {
            Debug.Log("RealNameVerified onSuc isAdult:" + isAdult);
            UIBase<GUIMonoLoading, GUIWndLoading>.instance.HideWnd();
            // The levelMono check keeps init and start from running twice, since a successful SDK
            // init already starts the game.
            if (GameGlobal.instance.levelMono == null) // 初始化成功时已经开始了游戏
            {
                GameInit();
                GameStart();
            }
        };
        LGAbsRealName.GlobalAntiAddictionCallback = (LGAntiAddictionResult result) =>
        {
            Log.D(string.Format("TriggerAntiAddiction 是否已经自动弹窗：{0}", result.AutoPopup));
            if (result.AutoPopup)
            {
                Debug.Log("防沉迷弹窗已自动弹出，游戏可关闭应用");
            }
            // The app quits whether or not the SDK popped up its own dialog.
            Application.Quit();
        };
        LGSDKCore.Init(lgInitSuccessInfo =>
        {
            Log.D("deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " +
                                    lgInitSuccessInfo.InstallID + "--ssID = " +
                                    lgInitSuccessInfo.SsID + "--userUniqueID=" +
                                    lgInitSuccessInfo.UserUniqueID);


            ThirdPartSdkMgr.LoadAd();


            // GameInit has to come first, because GameStart reads player data and uses managers
            // that GameInit sets up.
            GameInit();
            GameStart();
            CheckDeviceRealName((isRealNameVerified, isAdult) =>
            {
                Debug.Log("get device Verified onSuc isRealNameVerified:" + isRealNameVerified + "---isAdult:" + isAdult);
                // An unverified device keeps the loading window up until the real-name success
                // callback hides it.
                if (isRealNameVerified)
                {
                    UIBase<GUIMonoLoading, GUIWndLoading>.instance.HideWnd();
                }
            });
        }, (errorCode, errorMessage) =>
        {
            Log.D(string.Format("Init Fail errCode = {0}, errMessage = {1}", errorCode, errorMessage));

        });
    }

    public void CheckDeviceRealName(Action<bool, bool> onSuccess)
    {
        LGSDKDevKit.RealNameService.CheckDeviceRealName(onSuccess, (int Errno, string ErrMsg) =>
        {
            Debug.Log("get device Verified info OnFail:" + Errno + ",errMsg:" + ErrMsg);
        });
    }

    private void GameCommonModuleInit()
    {
        Debug.Log("GameCommonModuleInit.....................................");
        // instance is set here, before other systems initialize.
        instance = this;
        gameGlobal.BecomeSingleton();

        //公共系统初始化
        RefData.CLRefDataModule.Init(null);
        UIType.Initialize();
        UIMgr.SetupCanvas(canvasManager.canvasInfos);
    }

    private void GameInit()
    {
        Debug.Log("GameInit.....................................");

        // Player data is initialized first, since GameStart enters the level it stores.
        PlayerDataManager.instance.Initialize();
        WorldUIManager.instance.Initialize();

        WorldUGUIMgrBase<WUGUIFoodOrder, WUGUIFoodOrderMgr>.instance.Active(true);
        WUGUIFoodOrderItemMgr.instance.Initialize();
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIWordTipsMgr>.instance.Active(true);
        WorldUGUIMgrBase<WUGUIRewardTips, WUGUIRewardTipsMgr>.instance.Active(true);
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIBubbleMgr>.instance.Active(true);
        CoinMgr.instance.Initialize();
        ResEffectMonoMgr.instance.Initialize();
        GuidePointerMgr.instance.Init();
        GuideController.instance.Initialize();
    }

    private void GameStart()
    {
        Debug.Log("GameStart.....................................");
        UIBase<GUIMonoMain, GUIWndMain>.instance.ShowWnd();
        GameGlobal.instance.player.Init();
        GameGlobal.instance.EnterLevel(PlayerDataManager.instance.PlayerData.currentLevel);
        AdTriggerController.instance.Enable();
        AudioMgr.instance.PlayBgm(101);
    }

    private void Update()
    {
        MsgSend.Broadcast(MsgType.Update);
        TaskMgr.instance.Update();
        SfxMgr.instance.Update();
        PlayerDataManager.instance.Update(Time.deltaTime, Time.unscaledDeltaTime);
        // Subtracting 1 keeps the remainder: 0.98 plus 0.05 reaches 1.03, fires once and leaves
        // 0.03. At most one broadcast happens per frame.
        m_Timer += Time.deltaTime;
        if (m_Timer > 1)
        {
            m_Timer -= 1;
            MsgSend.Broadcast(MsgType.OnPerSecond);
        }
    }

    void LateUpdate()
    {
        MsgSend.Broadcast(MsgType.LateUpdate);
    }


    #region 应用切换与退出时保存数据

    void OnApplicationFocus(bool focus)
    {
        Debug.Log("Game Focus:" + focus);
        // This runs when focus is gained as well as lost.
        PlayerDataManager.instance.SavePlayerData();
    }
    void OnApplicationPause(bool pause)
    {
        Debug.Log("Game Pause:" + pause);
        PlayerDataManager.instance.SavePlayerData();
    }
    void OnApplicationQuit()
    {
        Debug.Log("Game Quit");
        PlayerDataManager.instance.SavePlayerData();
    }

    #endregion
}
