using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ProgressTests
{
    [Fact]
    public void PorterTakesRawMeatAtTheCartAndFillsTheBbq()
    {
        TestGame.Start();
        TestGame.SetCoins(70);
        TestGame.Unlock("UnlockBBQ", "UnlockTable1", "UnlockWorker");
        var cart = TestGame.Level.foodProvider;
        var bbq = TestGame.Level.bbqs[0];
        var porter = TestGame.Find("Porter").GetComponent<ActorPorter>();
        Assert.True(TestGame.RunUntil(() => porter.AlreadyFull(), 20));
        Assert.True(Vector3.Distance(cart.takeRawMatPoint, porter.transform.position) < 0.5f);
        Assert.True(TestGame.RunUntil(() => porter.pick.currentNum == 0, 10));
        Assert.Equal(3, bbq.rawMatPile.currentNum + bbq.bbqPile.currentNum + bbq.productPile.currentNum);
        Assert.True(Vector3.Distance(bbq.transform.position, porter.transform.position) < 0.5f);
        // once the BBQ is full, the full porter waits at the cart and takes nothing more from it
        int capacity = RefData.BuildingTable.BuildingsByKey(cart.buildId).Capacity;
        Assert.True(TestGame.RunUntil(() => cart.targetPile.currentNum == capacity, 90));
        Assert.True(porter.AlreadyFull() && Vector3.Distance(cart.takeRawMatPoint, porter.transform.position) < 0.5f);
    }

    [Fact]
    public void WaiterCarriesTheMostNeededFoodToTheTableAndCompletesItsOrder()
    {
        TestGame.Start();
        TestGame.SetCoins(70);
        TestGame.Unlock("UnlockBBQ", "UnlockTable1", "UnlockWorker");
        var order = FoodOrderMgr.instance.GetFoodOrders().Single();
        var waiter = TestGame.Find("Waiter").GetComponent<ActorWaiter>();
        var table = TestGame.Level.diningTables[0];
        Assert.True(TestGame.RunUntil(() => waiter.AlreadyFull(), 30));
        Assert.True(TestGame.RunUntil(() => order.status == FoodOrderStatus.Completed, 20));
        Assert.True(Vector3.Distance(table.transform.position, waiter.transform.position) < 0.5f);
        Assert.True(TestGame.RunUntil(() => waiter.pick.currentNum == 0, 1));
        Assert.Equal(0, TestGame.Player.pick.currentNum);
    }

    [Fact]
    public void BbqCookSpeaksEveryFewSecondsOneTextWhileGrillingAnotherWhileIdle()
    {
        TestGame.Start();
        TestGame.Unlock("UnlockBBQ");
        var bbq = TestGame.Level.bbqs[0];
        TestGame.Run(2.9f);
        Assert.Null(Object.FindObjectOfType<WUGUIWordTips>());
        TestGame.Run(0.2f);
        var bubble = Object.FindObjectOfType<WUGUIWordTips>();
        Assert.Equal((TestGame.Find("BBQ/Cook"), "没活干了,摸鱼!摸鱼!"), (bubble.target, bubble.text.content));
        FeedBbq();
        Assert.True(TestGame.RunUntil(() => bubble.text.content == "我烤!我烤!我烤烤烤!", 3.1f));
        Assert.True(bubble.gameObject.activeSelf && bbq.bbqPile.currentNum > 0);
        Assert.True(TestGame.RunUntil(() => bubble.text.content == "没活干了,摸鱼!摸鱼!", 9));
        Assert.True(bubble.gameObject.activeSelf && bbq.bbqPile.currentNum == 0);
    }

    [Fact]
    public void UnlockingBringsItsObjectsAliveAndARestartShowsExactlyTheSavedUnlocks()
    {
        TestGame.Start();
        TestGame.SetCoins(100);
        Assert.False(FoodUnlockData.instance.IsFoodUnlock(2));
        TestGame.Unlock("UnlockBBQ");
        Assert.True(TestGame.Find("BBQ").gameObject.activeSelf && FoodUnlockData.instance.IsFoodUnlock(2));
        Assert.Equal("10", Label(TestGame.Find("UnlockTriggers/UnlockTable1"), "Progress"));
        TestGame.Unlock("UnlockTable1");
        Assert.Equal(4, Object.FindObjectOfType<ActorCustomer>().diningTableId);
        Assert.Equal(4, FoodOrderMgr.instance.GetFoodOrders().Single().diningTableInstanceId);
        Assert.Equal("50", Label(TestGame.Find("UnlockTriggers/UnlockWorker"), "Progress"));
        Framework.instance.SendMessage("OnApplicationPause", true);
        TestGame.Start(TestGame.SavePath);
        var shown = new[] { "BBQ", "DiningTable1", "Waiter", "Porter", "UnlockTriggers/UnlockBBQ", "UnlockTriggers/UnlockTable1", "UnlockTriggers/UnlockWorker" }
            .Select(path => TestGame.Find(path).gameObject.activeSelf);
        Assert.Equal(new[] { true, true, false, false, false, false, true }, shown);
        Assert.True(FoodUnlockData.instance.IsFoodUnlock(2));
        TestGame.Unlock("UnlockWorker");
        Assert.True(TestGame.Find("Waiter").GetComponent<BehaviorTree>().isRunning && TestGame.Find("Porter").GetComponent<BehaviorTree>().isRunning);
    }

    [Fact]
    public void UpgradingTheBbqRaisesItsLevelCapacityAndSpeedUpToMax()
    {
        TestGame.Start();
        TestGame.SetCoins(1000);
        var up = TestGame.Find("UpgradeBBQ");
        var bbq = TestGame.Level.bbqs[0];
        var row = RefData.BuildingTable.BuildingsByKey(bbq.buildId);
        TestGame.Unlock("UnlockBBQ");
        Assert.False(up.gameObject.activeSelf);
        TestGame.Unlock("UnlockTable1");
        Assert.Equal(("Lv0", "50"), (Label(up, "m_LvLabel"), Label(up, "Progress")));
        for (int lv = 1; lv <= row.CostLength; lv++)
        {
            int coins = TestGame.Data.coins;
            TestGame.Stand(up, 3);
            Assert.Equal((row.Cost(lv - 1), lv), (coins - TestGame.Data.coins, TestGame.Data.currentLevelData.GetFacilityData(bbq.instanceId).lv));
            Assert.Equal((row.Capacity + row.CapacityAdd(lv - 1), (row.MoveSpeed - row.SpeedUp(lv - 1)) / 1000f), (bbq.rawMatPile.limit, bbq.productInterval));
            Assert.Equal(lv < row.CostLength ? "Lv" + lv : "Max", Label(up, "m_LvLabel"));
        }
        TestGame.Stand(up, 3);
        Assert.Equal(1000 - 20 - 300, TestGame.Data.coins);
    }

    [Fact]
    public void UpgradingTheWaiterRaisesItsLevelCapacityAndSpeed()
    {
        TestGame.Start();
        TestGame.SetCoins(1000);
        var up = TestGame.Find("UpgradeWaiter");
        var waiter = TestGame.Find("Waiter").GetComponent<ActorWaiter>();
        var row = RefData.ActorTable.ActorsByKey(waiter.actorId);
        TestGame.Unlock("UnlockBBQ", "UnlockTable1");
        Assert.False(up.gameObject.activeSelf);
        TestGame.Unlock("UnlockWorker");
        Assert.True(up.gameObject.activeSelf);
        TestGame.Stand(up, 3);
        Assert.Equal((1, "Lv1"), (TestGame.Data.currentLevelData.GetActorData(waiter.instanceId).lv, Label(up, "m_LvLabel")));
        Assert.Equal(row.Capacity + row.CapacityAdd(0), waiter.pick.maxCount);
        Assert.Equal((row.MoveSpeed + row.SpeedUp(0)) / 100f, (float)waiter.GetComponent<BehaviorTree>().GetVariable("MoveSpeed").GetValue(), 3);
    }

    [Fact]
    public void UpgradingThePlayerRaisesItsLevelSpeedAndCapacityAndTheSpeedOutlastsTheAdBuff()
    {
        TestGame.Start();
        TestGame.SetCoins(1000);
        TestGame.Unlock("UnlockBBQ", "UnlockTable1");
        var up = TestGame.Find("UpgradePlayer");
        var row = RefData.ActorTable.ActorsByKey(1001);
        Assert.Equal(row.MoveSpeed / 100f, TestGame.Walk(1), 3);
        TestGame.Stand(up, 3);
        Assert.Equal((980 - row.Cost(0), 1, "Lv1"), (TestGame.Data.coins, TestGame.Data.lv, Label(up, "m_LvLabel")));
        Assert.Equal(row.Capacity + row.CapacityAdd(0), TestGame.Player.pick.maxCount);
        float speed = (row.MoveSpeed + row.SpeedUp(0)) / 100f;
        Assert.Equal(speed, TestGame.Walk(1), 3);
        TestGame.Player.AddMoveSpeedBuff();
        Assert.Equal(speed + TestGame.Player.buffSpeedUp, TestGame.Walk(1), 3);
        Assert.True(TestGame.RunUntil(() => !GUIWndMain.instance.wnd.buffGo.activeSelf, TestGame.Player.buffDuration + 1));
        Assert.Equal(speed, TestGame.Walk(1), 3);
    }

    [Fact]
    public void PayingTheLevelPriceCongratulatesDrivesOffAndEntersLevelTwo()
    {
        TestGame.Start();
        var next = TestGame.Find("NextLevel");
        int price = RefData.LevelTable.LevelsByKey(1).Price;
        Assert.Equal(price.ToString(), Label(next, "Progress"));
        TestGame.SetCoins(price - 1);
        Assert.DoesNotContain(next.position + Vector3.up, TestGame.Pointers().Select(p => p.position));
        TestGame.SetCoins(price);
        TestGame.Run(0.1f);
        Assert.Equal("可以过关了", GUIWndGuideTips.instance.wnd.desLabel.text);
        Assert.Contains(next.position + Vector3.up, TestGame.Pointers().Select(p => p.position));
        Assert.True(Vector3.Angle(GameGlobal.instance.guideArrows.transform.forward, next.position - TestGame.Player.transform.position) < 1);
        TestGame.Stand(next, 3, () => GUIWndCangratulation.instance.isShow);
        Assert.Equal(0, TestGame.Data.coins);
        var level1 = TestGame.Level;
        Assert.True(TestGame.RunUntil(() => !TestGame.Player.gameObject.activeSelf, 5));
        Assert.True(Vector3.Distance(level1.car.boardingLocation, TestGame.Player.transform.position) < 0.2f && !GUIWndCangratulation.instance.isShow);
        Assert.True(TestGame.RunUntil(() => TestGame.Level != level1, 10));
        Assert.Equal(("Level2(Clone)", 2, "20"), (TestGame.Level.name, TestGame.Data.currentLevel, GUIWndMain.instance.wnd.coinLabel.text));
        Framework.instance.SendMessage("OnApplicationPause", true);
        TestGame.Start(TestGame.SavePath);
        Assert.Equal(("Level2(Clone)", 2), (TestGame.Level.name, TestGame.Data.currentLevel));
    }

    [Fact]
    public void TutorialLeadsStepByStepAndOnceCompletedIsSavedAndNotRestarted()
    {
        TestGame.Start();
        TestGame.SetCoins(100);
        Assert.True(GUIWndGuideTips.instance.isShow);
        GuideStep(1);
        TestGame.RunUntil(() => TestGame.Level.foodProvider.targetPile.currentNum >= 2, 20);
        TestGame.Stand(TestGame.Find("FoodProvider/TakePile"), 1);
        GuideStep(2);
        TestGame.Unlock("UnlockBBQ");
        GuideStep(3);
        var bbq = TestGame.Level.bbqs[0];
        TestGame.Stand(bbq.rawMatListener, 1);
        GuideStep(4);
        TestGame.RunUntil(() => bbq.productPile.currentNum > 0, 10);
        TestGame.Stand(bbq.productsListener, 0.5f);
        GuideStep(5);
        TestGame.Unlock("UnlockTable1");
        GuideStep(6);
        TestGame.RunUntil(() => FoodOrderMgr.instance.GetFoodOrders().Single().status == FoodOrderStatus.Running, 10);
        TestGame.Stand(TestGame.Level.diningTables[0], 0.5f);
        GuideStep(7);
        TestGame.RunUntil(() => TestGame.Data.guide.currentGuideStep == 8, 2);
        GuideStep(8);
        TestGame.Stand(TestGame.Level.diningTables[0], 0.5f);
        Assert.Equal((0, false), (TestGame.Data.guide.currentGuideStep, GUIWndGuideTips.instance.isShow));
        Framework.instance.SendMessage("OnApplicationPause", true);
        TestGame.Start(TestGame.SavePath);
        Assert.Equal((0, false, false), (TestGame.Data.guide.currentGuideStep, GUIWndGuideTips.instance.isShow, GameGlobal.instance.guideArrows.gameObject.activeSelf));
        Assert.Empty(TestGame.Pointers().Select(p => p.position));
    }

    // The tips show the step's text; a pointer step also points and aims the arrows at its object.
    static void GuideStep(int id)
    {
        var guide = RefData.GuideTable.GuidesByKey(id);
        bool pointer = guide.GuideToolType == RefData.GuideToolType.Pointer;
        Assert.Equal(guide.GuideVoice, GUIWndGuideTips.instance.wnd.desLabel.text);
        Assert.Equal(pointer ? new[] { TestGame.Find(guide.GuideStepParameters(0)).position + Vector3.up } : new Vector3[0], TestGame.Pointers().Select(p => p.position));
        Assert.Equal(pointer, GameGlobal.instance.guideArrows.gameObject.activeSelf);
    }

    static string Label(Transform trigger, string name) => trigger.Find(name).GetComponent<TextMeshPro>().text;

    // The player takes the cart's four raw meats and puts them on the BBQ.
    static void FeedBbq()
    {
        TestGame.RunUntil(() => TestGame.Level.foodProvider.targetPile.currentNum == 4, 20);
        TestGame.Stand(TestGame.Find("FoodProvider/TakePile"), 1);
        TestGame.Stand(TestGame.Level.bbqs[0].rawMatListener, 1.5f);
    }
}
