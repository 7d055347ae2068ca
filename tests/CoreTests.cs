using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void MessageBusCallsEachHandlerOnceAndLetsHandlersChangeRegistrationsDuringABroadcast()
    {
        TestGame.Start();
        var calls = new List<string>();
        System.Action late = () => calls.Add("late");
        System.Action removed = () => calls.Add("removed");
        System.Action first = null;
        first = () =>
        {
            calls.Add("first");
            MsgSend.UnregisterMsg(MsgType.OnFacilityUnlock, first);
            MsgSend.UnregisterMsg(MsgType.OnFacilityUnlock, removed);
            MsgSend.RegisterMsg(MsgType.OnFacilityUnlock, late);
        };
        MsgSend.RegisterMsg(MsgType.OnFacilityUnlock, first);
        MsgSend.RegisterMsg(MsgType.OnFacilityUnlock, first);
        MsgSend.RegisterMsg(MsgType.OnFacilityUnlock, removed);
        MsgSend.Broadcast(MsgType.OnFacilityUnlock);
        MsgSend.Broadcast(MsgType.OnFacilityUnlock);
        Assert.Equal(new[] { "first", "late" }, calls);

        int got = 0;
        System.Action<int> withArg = n => got = n;
        MsgSend.RegisterMsg<int>(MsgType.OnTakeOneFromFullPile, withArg);
        MsgSend.Broadcast(MsgType.OnTakeOneFromFullPile, 7);
        MsgSend.UnregisterMsg<int>(MsgType.OnTakeOneFromFullPile, withArg);
        MsgSend.Broadcast(MsgType.OnTakeOneFromFullPile, 9);
        Assert.Equal(7, got);
    }

    [Fact]
    public void CacheReusesAPushedBackItemKeepsADoublePushOnceAndDiscardsPastItsMaximum()
    {
        TestGame.Start();
        var cache = new GuideCache(new GameObject("root").transform);
        cache.init(new GameObject("pointer").transform);
        var a = cache.popItem();
        cache.popItem();
        cache.pushBackCacheItem(a);
        cache.pushBackCacheItem(a);
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(a, cache.popItem());
        Assert.NotSame(a, cache.popItem());
        Assert.Equal(3, cache.usedItemList.Count);

        for (int i = 0; i < 4; i++) cache.popItem();
        var used = new HashSet<Transform>(cache.usedItemList);
        cache.pushBackAll();
        Assert.Empty(cache.usedItemList);
        Assert.Contains(TestGame.Log, l => l.StartsWith("Warning"));
        var kept = new HashSet<Transform>();
        for (int i = 0; i < 6; i++) kept.Add(cache.popItem());
        kept.IntersectWith(used);
        Assert.Equal(5, kept.Count);

        // an item recycled mid-flight by RecycleAll flies again when it is reused
        var pile = new GameItemPile { piles = new[] { new GameObject("Pile").transform } };
        var skewer = GameItemMgr.instance.GenItem(2);
        pile.Join(skewer);
        GameItemMgr.instance.RecycleAll();
        Assert.Same(skewer, GameItemMgr.instance.GenItem(2));
        pile.Join(skewer);
        TestGame.Run(0.3f);
        Assert.Same(pile.piles[0], skewer.transform.parent);
    }

    [Fact]
    public void LevelRowDrivesTheCustomerCountAndTheOrderBuiltFromUnlockedFoods()
    {
        TestGame.Start();
        var level = TestGame.Data.currentLevelData;
        var row = RefData.LevelTable.LevelsByKey(1);
        level.customerBatch = 2;
        Assert.Equal(row.CusNum(1), level.GetCustomerCount());

        var order = new FoodOrder();
        order.Build(level.GetCustomerCount());
        Assert.Equal(FoodOrderStatus.Placing, order.status);
        var wanted = new List<ItemCountInfo>();
        order.GetRestOrder(wanted);
        int total = 0;
        foreach (var food in wanted)
        {
            Assert.True(FoodUnlockData.instance.IsFoodUnlock(food.itemId));
            total += food.itemNum;
        }
        Assert.Equal(row.FoodNum(1), total);
        Assert.True(total > 0);
        Assert.False(order.TryFill(4));

        level.customerBatch = row.CusNumLength + 1;
        var counts = new HashSet<int>();
        for (int i = 0; i < 200; i++) counts.Add(level.GetCustomerCount());
        Assert.Equal(row.CusRatioLength, counts.Count);
        Assert.False(RefData.LevelTable.ContainsKey(99));
    }
}
