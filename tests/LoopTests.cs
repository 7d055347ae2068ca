using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class LoopTests
{
    const int RawMeat = 4, Skewer = 2, Juice = 3;
    static LevelMono L => TestGame.Level;
    static PlayerController P => TestGame.Player;
    static BBQ Bbq => L.bbqs[0];
    static DiningTable Table => L.diningTables[0];

    [Fact]
    public void CartFillsToCapacity2DrivesUnloadsUpToCapacityAndRepeats()
    {
        TestGame.Start();
        var cart = L.foodProvider;
        var building = RefData.BuildingTable.BuildingsByKey(cart.buildId);
        Assert.True(TestGame.RunUntil(() => cart.pile.currentNum == building.Capacity2, 1));
        Assert.Equal(0, cart.targetPile.currentNum);
        TestGame.Run(1.2f);
        Assert.Equal(cart.end.position, cart.car.position);
        Assert.True(TestGame.RunUntil(() => cart.pile.currentNum == 0, 5));
        Assert.Equal(building.Capacity2, cart.targetPile.currentNum);
        Assert.True(TestGame.RunUntil(() => cart.car.position == cart.start.position, 3));
        Assert.True(TestGame.RunUntil(() => cart.pile.currentNum == building.Capacity2, 3));
        TestGame.Run(12);
        Assert.Equal(building.Capacity, cart.targetPile.currentNum);
        Assert.Equal(building.Capacity2, cart.pile.currentNum);
    }

    [Fact]
    public void PlayerTakesRawMeatFromTheCartOnePerIntervalUpToCapacityAndThePanelShowsIt()
    {
        TestGame.Start();
        var take = TestGame.Find("FoodProvider/TakePile");
        TestGame.RunUntil(() => L.foodProvider.targetPile.currentNum == 4, 10);
        TestGame.Stand(take, 2.5f * L.foodProvider.takeInterval);
        Assert.Equal(2, P.GetSpecifyFoodCount(RawMeat));
        Assert.Equal(2, L.foodProvider.targetPile.currentNum);
        Assert.Equal(new[] { "2" }, PanelRows());
        TestGame.RunUntil(() => L.foodProvider.targetPile.currentNum == 6, 15);
        TestGame.Stand(take, 3);
        Assert.Equal(P.pick.maxCount, P.GetSpecifyFoodCount(RawMeat));
        Assert.Equal(3, L.foodProvider.targetPile.currentNum);
        Assert.Equal(new[] { "5" }, PanelRows());
    }

    [Fact]
    public void UnlockingTheBbqSpendsCoinsStepByStepStopsWhenShortAndResumes()
    {
        TestGame.Start();
        var unlock = TestGame.Find("UnlockTriggers/UnlockBBQ");
        var label = unlock.Find("Progress").GetComponent<TMPro.TextMeshPro>();
        TestGame.SetCoins(4);
        TestGame.Stand(unlock, 0.5f);
        Assert.Equal(4, TestGame.Data.coins);
        TestGame.Stand(unlock, 0.75f);
        Assert.Equal(1, TestGame.Data.coins);
        Assert.Equal("7", label.text);
        TestGame.Stand(unlock, 2);
        Assert.Equal("0", GUIWndMain.instance.wnd.coinLabel.text);
        Assert.Equal("6", label.text);
        Assert.False(Bbq.gameObject.activeSelf);
        Assert.False(TestGame.Data.IsTriggerUnlock(unlock.GetComponent<UnlockTrigger>().instanceId));

        TestGame.SetCoins(20);
        TestGame.Stand(unlock, 2);
        Assert.Equal("14", GUIWndMain.instance.wnd.coinLabel.text);
        Assert.True(Bbq.gameObject.activeSelf);
        Assert.False(unlock.gameObject.activeSelf);
        Assert.True(TestGame.Find("UnlockTriggers/UnlockTable1").gameObject.activeSelf);
        Framework.instance.SendMessage("OnApplicationPause", true);
        TestGame.Start(TestGame.SavePath);
        Assert.True(Bbq.gameObject.activeSelf);
        Assert.False(TestGame.Find("UnlockTriggers/UnlockBBQ").gameObject.activeSelf);
    }

    [Fact]
    public void BbqTakesRawMeatGrillsItIntoSkewersAndThePlayerPicksThem()
    {
        TestGame.Start();
        TestGame.Stand(TestGame.Find("UnlockTriggers/UnlockBBQ"), 2);
        TakeRawMeat(3);
        TestGame.Stand(Bbq.rawMatListener, 1.5f * Bbq.triggerInterval);
        Assert.Equal(2, P.GetSpecifyFoodCount(RawMeat));
        Assert.Equal(new[] { "2" }, PanelRows());
        TestGame.Stand(Bbq.rawMatListener, 1);
        Assert.Empty(PanelRows());
        Assert.True(TestGame.RunUntil(() => Bbq.bbqPile.currentNum == 1, Bbq.m_PutOnInterval));
        Assert.Equal(0, Bbq.productPile.currentNum);
        Assert.Equal(RefData.BuildingTable.BuildingsByKey(Bbq.buildId).MoveSpeed / 1000f, Bbq.productInterval);
        TestGame.Run(Bbq.productInterval + 0.05f);
        Assert.Equal(1, Bbq.productPile.currentNum);
        TestGame.Run(3);
        Assert.Equal(3, Bbq.productPile.currentNum);
        var cat = Scene.Child(null, "Cat", typeof(BoxCollider)).GetComponent<Collider>();
        for (int i = 0; i < 30; i++)
        {
            Bbq.productsListener.SendMessage("OnTriggerStay", cat);
            TestGame.Run(TestGame.Frame);
        }
        Assert.Equal((3, 0), (Bbq.productPile.currentNum, P.GetSpecifyFoodCount(Skewer)));
        TestGame.Stand(Bbq.productsListener, 2);
        Assert.Equal(3, P.GetSpecifyFoodCount(Skewer));
        Assert.Equal(0, Bbq.productPile.currentNum);
        Assert.Equal(new[] { "3" }, PanelRows());
    }

    [Fact]
    public void JuiceMachineFillsOverTimeAndThePlayerTakesDrinks()
    {
        TestGame.Start();
        var juice = L.juices[0];
        TestGame.Run(2.1f);
        Assert.Equal(1, juice.productedFoodCount);
        TestGame.Run(8);
        Assert.Equal(4, juice.productedFoodCount);
        TestGame.Stand(juice, 1);
        Assert.Equal(3, P.GetSpecifyFoodCount(Juice));
        Assert.Equal(1, juice.productedFoodCount);
        Assert.Equal(new[] { "3" }, PanelRows());
    }

    [Fact]
    public void EnablingTheTableBringsCustomersWhoWalkToTheirSeatAndPlaceTheOrder()
    {
        TestGame.Start();
        TestGame.Unlock("UnlockBBQ", "UnlockTable1");
        var customer = Customers().Single();
        Assert.True(Vector3.Distance(L.customerBornPoint, customer.transform.position) <= L.customerRange);
        Assert.Equal(Table.instanceId, customer.diningTableId);
        var order = FoodOrderMgr.instance.GetFoodOrders().Single();
        Assert.Equal(FoodOrderStatus.Placing, order.status);
        Assert.True(order.IsNeed(Skewer) || order.IsNeed(Juice));
        Assert.Empty(OrderUis());

        Assert.True(TestGame.RunUntil(() => order.status == FoodOrderStatus.Running, 10));
        Assert.True(Vector3.Distance(Table.seats[0].position, customer.transform.position) < 0.3f);
        Assert.True(Vector3.Angle(customer.transform.forward, Table.transform.position - customer.transform.position) < 1);
        Assert.Equal(new[] { "1" }, OrderRows());
    }

    [Fact]
    public void ServingPutsTheWantedFoodDownItemByItemUntilTheOrderEnds()
    {
        TestGame.Start();
        // a returning player's second batch: two customers and a two-skewer order
        TestGame.Data.currentLevelData.customerBatch = 1;
        Seat();
        var order = FoodOrderMgr.instance.GetFoodOrders().Single();
        Assert.Equal(2, order.GetRestNeedFoodNum(Skewer));
        Assert.Equal(new[] { "2" }, OrderRows());
        TakeSkewers(3);
        TestGame.Stand(L.juices[0], 0.4f);
        TestGame.Stand(Table, 1.5f * Table.triggerInterval);
        Assert.Equal(new[] { "1" }, OrderRows());
        TestGame.Stand(Table, 2, () => order.status == FoodOrderStatus.Completed);
        Assert.Equal(FoodOrderStatus.Completed, order.status);
        Assert.Empty(OrderUis());
        Assert.Equal(1, P.GetSpecifyFoodCount(Skewer));
        Assert.Equal(1, P.GetSpecifyFoodCount(Juice));
    }

    [Fact]
    public void CustomersEatTheFoodLeaveCoinsAndGoBackToTheirCache()
    {
        TestGame.Start();
        var customer = Serve();
        Assert.Equal(1, Plate().currentNum);
        Assert.True(TestGame.RunUntil(() => Plate().currentNum == 0, 1));
        Assert.Equal(RefData.GeneralTable.Instance.CoinGainNum(0).Value.ItemNum, Coins().Count(c => c.gameObject.activeSelf));
        var cache = customer.transform.parent;
        Assert.True(TestGame.RunUntil(() => !customer.gameObject.activeSelf, 10));
        Assert.True(Vector3.Distance(L.customerBornPoint, customer.transform.position) < 1.3f);
        Assert.False(customer.GetComponent<BehaviorTree>().isRunning);
        Assert.Same(cache, customer.transform.parent);
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }

    [Fact]
    public void CollectingTheCoinsPaysTheOrderAndBringsTheNextBatch()
    {
        TestGame.Start();
        var first = Serve();
        Assert.True(TestGame.RunUntil(() => !first.gameObject.activeSelf, 10));
        TestGame.Stand(Table, 0.1f);
        Assert.Equal("10", GUIWndMain.instance.wnd.coinLabel.text);
        Assert.Equal("10", Object.FindObjectOfType<WUGUIRewardTips>().text.text);
        P.transform.position = new Vector3(0, 0, -10);
        TestGame.Run(GameDisplayParams.instance.coinPhysics.explosionDuration + 0.5f);
        Assert.Equal(3, Coins().Count(c => c.gameObject.activeSelf && Vector3.Distance(c.transform.position, P.transform.position) < 4));
        TestGame.Run(1);
        Assert.DoesNotContain(Coins(), c => c.gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<WUGUIRewardTips>());
        Assert.Equal(2, first.transform.parent.parent.GetComponentsInChildren<ActorCustomer>().Length);
        var order = FoodOrderMgr.instance.GetFoodOrders().Single();
        Assert.Equal(FoodOrderStatus.Placing, order.status);
        TestGame.Stand(Table, 1);
        Assert.Equal(10, TestGame.Data.coins);
        // the recycled customer, taken again from its cache, walks, orders, eats and leaves again
        Assert.True(first.gameObject.activeSelf);
        Assert.True(TestGame.RunUntil(() => order.status == FoodOrderStatus.Running, 10));
        Assert.Equal(2, order.GetRestNeedFoodNum(Juice));
        TestGame.Stand(L.juices[0], 5, () => P.GetSpecifyFoodCount(Juice) == 2);
        TestGame.Stand(Table, 2, () => order.status == FoodOrderStatus.Completed);
        Assert.True(TestGame.RunUntil(() => !first.gameObject.activeSelf, 10));
        Assert.DoesNotContain(TestGame.Log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }

    [Fact]
    public void BinDiscardsCarriedItemsAndTheTrashHintShowsWhileHandsAreFullOfUnneededItems()
    {
        TestGame.Start();
        TestGame.Stand(TestGame.Find("UnlockTriggers/UnlockBBQ"), 2);
        TakeRawMeat(5);
        Assert.NotEqual("东西满了没处放可以丢到垃圾桶", GUIWndGuideTips.instance.wnd.desLabel.text);
        TestGame.Stand(L.wasteContainer, 0.5f * L.wasteContainer.interval + 1);
        Assert.Equal(0, P.pick.currentNum);
        Assert.Empty(PanelRows());

        TestGame.Stand(L.juices[0], 20, () => P.AlreadyFull());
        TestGame.Run(0.1f);
        var arrow = GameGlobal.instance.guideArrows.transform;
        var bin = L.wasteContainer.transform.position;
        Assert.True(GUIWndGuideTips.instance.isShow);
        Assert.Equal("东西满了没处放可以丢到垃圾桶", GUIWndGuideTips.instance.wnd.desLabel.text);
        Assert.True(Vector3.Angle(arrow.forward, new Vector3(bin.x - arrow.position.x, 0, bin.z - arrow.position.z)) < 1);
        Assert.Contains(TestGame.Pointers(), p => p.gameObject.activeSelf && p.position == bin + Vector3.up);
        TestGame.Stand(L.wasteContainer, 1.5f * L.wasteContainer.interval);
        Assert.Equal(P.pick.maxCount - 1, P.GetSpecifyFoodCount(Juice));
        Assert.Equal(new[] { (P.pick.maxCount - 1).ToString() }, PanelRows());
        Assert.False(arrow.gameObject.activeSelf);
        Assert.False(GUIWndGuideTips.instance.isShow);
        Assert.DoesNotContain(TestGame.Pointers(), p => p.position == bin + Vector3.up);
    }

    // Table unlocked, the customers walked to their seats and ordered.
    static void Seat()
    {
        TestGame.Unlock("UnlockBBQ", "UnlockTable1");
        Assert.True(TestGame.RunUntil(() => FoodOrderMgr.instance.GetFoodOrders().Single().status == FoodOrderStatus.Running, 10));
    }

    // The first order (one skewer) served; returns its customer.
    static ActorCustomer Serve()
    {
        Seat();
        var customer = Customers().Single();
        TakeSkewers(1);
        TestGame.Stand(Table, 1);
        Assert.Equal(FoodOrderStatus.Completed, FoodOrderMgr.instance.GetFoodOrders().Single().status);
        return customer;
    }

    static void TakeRawMeat(int n)
    {
        TestGame.RunUntil(() => L.foodProvider.targetPile.currentNum >= n, 20);
        TestGame.Stand(TestGame.Find("FoodProvider/TakePile"), 5, () => P.GetSpecifyFoodCount(RawMeat) == n);
    }

    static void TakeSkewers(int n)
    {
        TakeRawMeat(n);
        TestGame.Stand(Bbq.rawMatListener, 5, () => P.GetSpecifyFoodCount(RawMeat) == 0);
        TestGame.RunUntil(() => Bbq.productPile.currentNum == n, 10);
        TestGame.Stand(Bbq.productsListener, 5, () => P.GetSpecifyFoodCount(Skewer) == n);
    }

    static ActorCustomer[] Customers() => Object.FindObjectOfType<ActorCustomer>().transform.parent.parent.GetComponentsInChildren<ActorCustomer>();

    static WUGUIFoodOrder[] OrderUis() => Framework.instance.canvasManager.canvasInfos[(int)UILayer.World].canvas.GetComponentsInChildren<WUGUIFoodOrder>();

    static string[] OrderRows() => OrderUis().Single().GetComponentsInChildren<WUGUIFoodOrderItem>().Select(i => i.text.text).ToArray();

    static string[] PanelRows() => GUIWndMain.instance.wnd.pick.root.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text).ToArray();

    static List<CoinItem> Coins() => ((CoinCache)TestGame.Private(CoinMgr.instance, "m_Cache")).usedItemList;

    static GameItemPile Plate() => (GameItemPile)TestGame.Private(Table, "m_Pile");
}
