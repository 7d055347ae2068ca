using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class AppTests
{
    static string SaveFile => Path.Combine(TestGame.SavePath, "PlayerData");

    static void Click(GameObject button) => button.GetComponent<EventTriggerListener>().OnPointerClick(new PointerEventData(null));

    static void StandUntil(Component trigger, Func<bool> done)
    {
        TestGame.Stand(trigger, 30, done);
        Assert.True(done());
    }

    [Fact]
    public void ProgressIsAutosavedToTheXorFileAndLoadedOnRestart()
    {
        TestGame.Start();
        var level = TestGame.Level;
        StandUntil(TestGame.Find("FoodProvider/TakePile"), () => TestGame.Data.guide.currentGuideStep == 2);
        TestGame.SetCoins(600);
        StandUntil(level.unlockTriggers[0], () => !level.unlockTriggers[0].gameObject.activeSelf);
        StandUntil(level.unlockTriggers[1], () => !level.unlockTriggers[1].gameObject.activeSelf);
        StandUntil(level.upgradeTriggers[0], () => TestGame.Data.currentLevelData.facilityMap[2].lv == 1);
        StandUntil(level.upgradePlayerTrigger, () => TestGame.Data.lv == 1);
        TestGame.Data.UpgradeActor(5);
        StandUntil(level.unlockNextLevel, () => TestGame.Data.currentLevel == 2);
        TestGame.SetCoins(77);

        Framework.instance.SendMessage("OnApplicationPause", false);
        File.Delete(SaveFile);
        TestGame.Run(9.5f);
        Assert.False(File.Exists(SaveFile));
        TestGame.Run(1);
        Assert.True(File.Exists(SaveFile));
        var bytes = File.ReadAllBytes(SaveFile);
        Assert.NotEqual(77, BitConverter.ToInt32(bytes, 0));
        Utility.Encryption.GetSelfXorBytes(bytes, Utility.Converter.GetBytes(typeof(DefaultPlayerDataHelper).ToString()));
        Assert.Equal(77, BitConverter.ToInt32(bytes, 0));

        TestGame.Start(TestGame.SavePath);
        Assert.StartsWith("Level2", TestGame.Level.name);
        Assert.Equal("77", GUIWndMain.instance.wnd.coinLabel.text);
        Assert.Equal(5.5f, TestGame.Walk(1), 2);
        Assert.Equal(0, TestGame.Data.guide.currentGuideStep);
        var level1 = TestGame.Data.levelMap[1];
        Assert.Equal(new[] { 11, 12, 20 }, level1.unlockedTriggerMap);
        Assert.Equal(1, level1.facilityMap[2].lv);
        Assert.Equal(1, level1.actorMap[5].lv);
    }

    [Fact]
    public void PartUpgradePaymentsAreSavedAndARestartAsksOnlyForTheRest()
    {
        TestGame.Start();
        TestGame.SetCoins(70);
        var level = TestGame.Level;
        TestGame.Unlock("UnlockBBQ", "UnlockTable1", "UnlockWorker");
        // 45 of the BBQ's and the waiter's 50, 28 of the player's 30
        foreach (var (trigger, coins) in new (Component, int)[] { (level.upgradeTriggers[0], 45), (level.upgradeTriggers[1], 45), (level.upgradePlayerTrigger, 28) })
        {
            TestGame.SetCoins(coins);
            TestGame.Stand(trigger, 3);
        }
        Framework.instance.SendMessage("OnApplicationPause", true);
        TestGame.Start(TestGame.SavePath);
        level = TestGame.Level;
        var triggers = new Component[] { level.upgradeTriggers[0], level.upgradeTriggers[1], level.upgradePlayerTrigger };
        Assert.Equal(new[] { "5", "5", "2" }, triggers.Select(t => t.transform.Find("Progress").GetComponent<TextMeshPro>().text));
        TestGame.SetCoins(15);
        StandUntil(triggers[0], () => TestGame.Data.currentLevelData.facilityMap[2].lv == 1);
        StandUntil(triggers[1], () => TestGame.Data.currentLevelData.actorMap[5].lv == 1);
        StandUntil(triggers[2], () => TestGame.Data.lv == 1);
        Assert.Equal(3, TestGame.Data.coins);
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void PauseFocusLossAndQuitSaveAndADamagedSaveStartsANewGame()
    {
        TestGame.Start();
        var sends = new (string message, object value)[] { ("OnApplicationPause", true), ("OnApplicationFocus", false), ("OnApplicationQuit", null) };
        for (int i = 0; i < sends.Length; i++)
        {
            TestGame.SetCoins(41 + i);
            Framework.instance.SendMessage(sends[i].message, sends[i].value);
            TestGame.Start(TestGame.SavePath);
            Assert.Equal(41 + i, TestGame.Data.coins);
        }

        File.WriteAllBytes(SaveFile, File.ReadAllBytes(SaveFile)[..6]);
        TestGame.Start(TestGame.SavePath);
        Assert.Equal("20", GUIWndMain.instance.wnd.coinLabel.text);
        Assert.Equal(1, TestGame.Data.currentLevel);
        Assert.Empty(TestGame.Data.currentLevelData.unlockedTriggerMap);
        Assert.Contains(TestGame.Log, l => l.StartsWith("Warning"));
    }

    [Fact]
    public void JoystickDragMovesThePlayerInTheCameraFrameAndTheCameraFollows()
    {
        TestGame.Start();
        var player = TestGame.Player;
        var camera = GameGlobal.instance.cameraCtrl.transform;
        // the camera looks along +x, so the stick's up must move the player along +x
        camera.rotation = Quaternion.Euler(50, 90, 0);
        TestGame.Run(0.1f);
        Vector3 start = player.transform.position, offset = camera.position - start;
        var stick = Joystick.instance;
        ((IBeginDragHandler)stick).OnBeginDrag(new PointerEventData(null) { position = new Vector2(300, 300) });
        ((IDragHandler)stick).OnDrag(new PointerEventData(null) { position = new Vector2(300, 420) });
        Assert.Equal(Vector3.forward, stick.inputVector);

        TestGame.Run(1);
        Assert.Equal(5f, player.transform.position.x - start.x, 2);
        Assert.Equal(start.z, player.transform.position.z, 2);
        Assert.Equal(1f, player.transform.forward.x, 2);
        Assert.True(Vector3.Distance(offset, camera.position - player.transform.position) < 0.01f);

        ((IEndDragHandler)stick).OnEndDrag(new PointerEventData(null));
        var stop = player.transform.position;
        TestGame.Run(0.5f);
        Assert.Equal(Vector3.zero, stick.inputVector);
        Assert.Equal(stop, player.transform.position);
    }

    [Fact]
    public void MainScreenShowsCoinsAndOpensSettingsWhosePagesOpenInTheSdkAndLoadingShowsAgeTips()
    {
        TestGame.Start();
        var main = GUIWndMain.instance.wnd;
        TestGame.SetCoins(57);
        Assert.Equal("57", main.coinLabel.text);
        TestGame.Stand(TestGame.Level.unlockTriggers[0], 1);
        Assert.True(TestGame.Data.coins < 57);
        Assert.Equal(TestGame.Data.coins.ToString(), main.coinLabel.text);

        Click(main.settingBtn);
        var setting = GUIWndSetting.instance;
        Assert.True(setting.isShow && setting.wnd.gameObject.activeSelf);
        foreach (var button in new[] { setting.wnd.userBtn, setting.wnd.privacyBtn, setting.wnd.identifyBtn, setting.wnd.privacySettingBtn })
        {
            Click(button);
        }
        var pages = TestGame.Log.FindAll(l => l.Contains("[LGSDK] opened page"));
        Assert.Equal(new[] { "user protocol", "privacy protocol", "identify protocol", "personal privacy settings" }, pages.ConvertAll(l => l.Substring(l.IndexOf("page: ") + 6)));
        Click(setting.wnd.closeBtn);
        Assert.False(setting.isShow || setting.wnd.gameObject.activeSelf);

        var loading = GUIWndLoading.instance.wnd;
        Assert.False(loading.ageTips.activeSelf);
        Click(loading.ageBtn);
        Assert.True(loading.ageTips.activeSelf);
        Click(loading.ageBg);
        Assert.False(loading.ageTips.activeSelf);
    }

    [Fact]
    public void AdTriggerAppearsAndWatchingTheAdSpeedsThePlayerUpForTheBuffTime()
    {
        TestGame.Start();
        var trigger = AdTriggerController.instance.adTrigger;
        TestGame.Run(28);
        Assert.False(trigger.gameObject.activeSelf);
        TestGame.Run(3);
        Assert.True(trigger.gameObject.activeSelf);
        Assert.Equal(TestGame.Level.adTriggerPosArray[0], trigger.transform.position);

        var ad = GUIWndADTips.instance;
        var main = GUIWndMain.instance;
        trigger.SendMessage("OnTriggerEnter", Scene.PlayerCollider);
        Assert.True(ad.isShow && !main.isShow);
        trigger.SendMessage("OnTriggerExit", Scene.PlayerCollider);
        Assert.True(!ad.isShow && main.isShow);

        trigger.SendMessage("OnTriggerEnter", Scene.PlayerCollider);
        Click(ad.wnd.watchBtn.gameObject);
        Assert.True(!ad.isShow && main.isShow && !trigger.gameObject.activeSelf);
        Assert.Equal(7f, TestGame.Walk(1), 2);
        Assert.True(main.wnd.buffGo.activeSelf);
        Assert.StartsWith("01:5", main.wnd.buffDurationLabel.text);

        TestGame.Run(120);
        Assert.False(main.wnd.buffGo.activeSelf);
        Assert.Equal(5f, TestGame.Walk(1), 2);

        Assert.True(trigger.gameObject.activeSelf);
        trigger.SendMessage("OnTriggerEnter", Scene.PlayerCollider);
        Click(ad.wnd.cancleBtn.gameObject);
        Assert.True(!ad.isShow && main.isShow && trigger.gameObject.activeSelf);
        Assert.Equal(5f, TestGame.Walk(1), 2);
    }
}
