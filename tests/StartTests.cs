using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootShowsLoadingThenEntersLevelOneAndARestartLoadsTheSave()
    {
        TestGame.Start();
        Assert.True(GUIWndLoading.instance.isShow);
        Assert.True(GUIWndMain.instance.isShow);
        Assert.Equal(1, TestGame.Data.currentLevel);
        Assert.Equal("20", GUIWndMain.instance.wnd.coinLabel.text);
        Assert.Contains(TestGame.Log, l => l.Contains("deviceID"));
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
        // the SDK's real-name success, after init already started the game, only hides the loading screen
        var level = TestGame.Level;
        ByteDance.Union.LGAbsRealName.GlobalRealNameSuccessCallback(true, null);
        Assert.False(GUIWndLoading.instance.isShow);
        Assert.Same(level, TestGame.Level);

        TestGame.SetCoins(57);
        Framework.instance.SendMessage("OnApplicationQuit");
        TestGame.Start(TestGame.SavePath);
        Assert.Equal(57, TestGame.Data.coins);
    }
}
