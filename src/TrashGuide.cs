/// <summary>
/// Points the player to the waste container when their carried items are full and none of them can
/// be used. For food, no food order may need any carried item; for raw materials, no facility may
/// still need filling. The guide hides when the player puts something down, takes an item they
/// already carry from a full pile, or a new order needs something they carry. Initialize and
/// UnInitialize attach and detach these listeners, and both do nothing when the level has no waste
/// container.
/// </summary>
public class TrashGuide : Singleton<TrashGuide>
{
    /// <summary>
    /// Guards ShowGuide and HideGuide so each showing places exactly one pointer and returns it
    /// exactly once.
    /// </summary>
    private bool m_IsGuideShow;
    private int m_PointerId;

    public void Initialize()
    {
        if (GameGlobal.instance.levelMono.wasteContainer == null)
            return;

        GameGlobal.instance.player.pick.onArriveMax += OnPlayerPickArriveMax;
        GameGlobal.instance.player.pick.onPutdown += OnPlayerPutdown;

        MsgSend.RegisterMsg<int>(MsgType.OnTakeOneFromFullPile, OnTakeOneFromFullPile);
        MsgSend.RegisterMsg<int>(MsgType.OnBuildNewFoodOrder, OnBuildNewFoodOrder);
    }

    public void UnInitialize()
    {
        if (GameGlobal.instance.levelMono.wasteContainer == null)
            return;

        GameGlobal.instance.player.pick.onArriveMax -= OnPlayerPickArriveMax;
        GameGlobal.instance.player.pick.onPutdown -= OnPlayerPutdown;

        MsgSend.UnregisterMsg<int>(MsgType.OnTakeOneFromFullPile, OnTakeOneFromFullPile);
        MsgSend.UnregisterMsg<int>(MsgType.OnBuildNewFoodOrder, OnBuildNewFoodOrder);
    }

    private void OnPlayerPutdown()
    {
        if (!m_IsGuideShow)
            return;

        HideGuide();
    }

    private void OnPlayerPickArriveMax()
    {
        // Starts true and each check can only clear it. For example, carrying food 5 while some
        // order needs 5 clears it, and no guide is shown.
        bool isFoodItemFull = true;

        foreach (var item in GameGlobal.instance.player.pick.GetAllItem())
        {
            var itemId = item.Key;
            // Every carried id needs an entry in the item table, since there is no existence check
            // before this lookup.
            var itemData = RefData.ItemTable.ItemsByKey(itemId);

            switch (itemData.ItemClass)
            {
                case RefData.EnumItemClass.Food:
                    {
                        var foodOrders = Singleton<FoodOrderMgr>.instance.GetFoodOrders();

                        for (int j = 0; j < foodOrders.Count; ++j)
                        {
                            var order = foodOrders[j];
                            // One order that needs any carried food is enough to keep the guide
                            // hidden.
                            isFoodItemFull = isFoodItemFull && !order.IsNeed(itemId);
                        }
                    }
                    break;

                case RefData.EnumItemClass.RawMat:
                    {
                        var facilities = Singleton<FoodFacilityMgr>.instance.GetFacilities();

                        foreach (var facility in facilities.Values)
                        {
                            // This checks every facility, not only those that take the carried
                            // material, so any facility with free slots keeps the guide hidden.
                            isFoodItemFull = isFoodItemFull && (facility.needFillCount == 0);
                        }
                    }
                    break;
            }
        }

        // Items of any other class skip both checks, so a load of only such items always shows the
        // guide.
        if (isFoodItemFull)
        {
            ShowGuide();
        }
    }

    private void OnTakeOneFromFullPile(int itemId)
    {
        if (!m_IsGuideShow)
            return;

        // Hides only when the item taken from a full pile has an id the player is already
        // carrying.
        if (GameGlobal.instance.player.pick.GetAllItem().ContainsKey(itemId))
            HideGuide();
    }

    private void OnBuildNewFoodOrder(int orderInstanceId)
    {
        if (!m_IsGuideShow)
            return;

        var ownItems = GameGlobal.instance.player.pick.GetAllItem();
        var foodOrder = Singleton<FoodOrderMgr>.instance.GetOrder(orderInstanceId);
        var orderList = ListPool<ItemCountInfo>.Get();
        // The pooled list is filled with what the order still needs and released after the loop;
        // the first match hides the guide and stops the search.
        foodOrder.GetRestOrder(orderList);

        for (int i = 0; i < orderList.Count; ++i)
        {
            if (ownItems.ContainsKey(orderList[i].itemId))
            {
                HideGuide();
                break;
            }
        }

        ListPool<ItemCountInfo>.Release(orderList);
    }

    private void ShowGuide()
    {
        if (m_IsGuideShow)
            return;

        m_IsGuideShow = true;

        GameGlobal.instance.guideArrows.Guide(GameGlobal.instance.levelMono.wasteContainer.transform.position);
        m_PointerId = Singleton<GuidePointerMgr>.instance.PointAt(GameGlobal.instance.levelMono.wasteContainer.transform);
        UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.Show("东西满了没处放可以丢到垃圾桶");
    }

    private void HideGuide()
    {
        if (!m_IsGuideShow)
            return;

        m_IsGuideShow = false;
        GameGlobal.instance.guideArrows.StopGuide();
        Singleton<GuidePointerMgr>.instance.Recycle(m_PointerId);
        UIBase<GUIMonoGuideTips, GUIWndGuideTips>.instance.HideWnd();
    }
}
