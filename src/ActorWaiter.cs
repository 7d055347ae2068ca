/*
 * Drives a waiter actor whose behavior tree fetches the food most needed by orders from the
 * facility that makes it, then delivers it to the order's dining table. TryDetermineFoodFacility
 * must run first. It sets mostNeedFood and facility, which TryDetermineDiningTable,
 * PickFromFoodFacility, HaveFoodFromFacility and TargetOrderIsGiveEnough then read.
 * TryDetermineDiningTable sets targetOrder, which TakeOut fills one item per call. Carrying is
 * handed to the PickerCore, and level data sets move speed and capacity when Enable or
 * ApplyUpgrade loads it.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

/// <summary>
/// 服务员
/// </summary>
public class ActorWaiter : ActorBase, IPicker, IUnlock, IUpgrade
{
    [SerializeField] private BehaviorTree m_Tree;
    private IFoodFacility facility;
    private FoodOrder targetOrder;
    private int mostNeedFood;
    public PickerCore pick;

    public void Unlock()
    {
        Initialize();
        
        //  启动行为树
        Enable();
    }

    public override void Initialize()
    {
        pick.Initialize();
    }

    public override void Enable()
    {
        var actorData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetActorData(instanceId);
        LoadInfo(actorData.lv);
        //  启动行为树
        m_Tree.EnableBehavior();
    }

    public bool HaveFoodFromFacility()
    {
        return facility.productedFoodCount > 0;
    }

    public bool HaveFood()
    {
        return pick.currentNum > 0;
    }

    public bool TargetOrderIsGiveEnough()
    {
        return targetOrder.IsGiveEnough(facility.genFoodId);
    }

    public bool TakeOut()
    {
        
        // Nothing is removed from the picker unless the order still needs this food.
        if (targetOrder.IsNeed(mostNeedFood))
        {
            if (pick.PutDown(mostNeedFood, out var item))
            {
                //执行食物转移
                if (targetOrder.TryFill(mostNeedFood))
                {
                    // The table is looked up by the order's stored id on each delivery, and the
                    // new item is then shown on it.
                    var diningTable = Singleton<DiningTableMgr>.instance.Get(targetOrder.diningTableInstanceId);
                    diningTable.Join(item);
                    diningTable.RefreshUI();
                    // When the last needed item arrives, the table's UI is hidden and the order is
                    // ended.
                    if (targetOrder.IsAllComplete())
                    {
                        diningTable.HideUI();
                        targetOrder.End();
                    }
                }
            }

            
        }
        // Returns false whether or not an item was delivered; TakeOutFood does not use the result.
        return false;
    }

    public bool TryDetermineDiningTable(out DiningTable diningTable)
    {
        diningTable = null;
        // Picks an order that contains the food chosen by TryDetermineFoodFacility; a null order
        // means none wants it, and the method returns false.
        targetOrder = Singleton<FoodOrderMgr>.instance.GetOrderOfContainsFood(mostNeedFood);
        if (targetOrder != null)
        {
            diningTable = Singleton<DiningTableMgr>.instance.Get(targetOrder.diningTableInstanceId);

            if (diningTable != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }

    public bool TryDetermineFoodFacility(out Vector3 takeFoodPoint)
    {
        takeFoodPoint = Vector3.zero;
        mostNeedFood = Singleton<FoodOrderMgr>.instance.GetMostNeedFood();
        // A value of -1 from GetMostNeedFood means no order needs any food, so there is no
        // facility to visit.
        if (mostNeedFood == -1)
        {
            return false;
        }
        var facility = Singleton<Food2FoodFacilityInfo>.instance.GetFoodFacility(mostNeedFood);

        if (facility == null)
        {
            Debug.LogErrorFormat("不存在id[{0}]的食品设施", mostNeedFood);
            return false;
        }

        // Saved only on success, so a failed lookup keeps the previous facility for later calls.
        this.facility = facility;
        takeFoodPoint = facility.GetTakeFoodPoint();
        return true;
    }

    public bool AlreadyFull()
    {
        return pick.AlreadFull();
    }

    public void Pick(GameItem item)
    {
        pick.Pick(item);
    }

    public bool PutDown(int itemId, out GameItem item)
    {
        return pick.PutDown(itemId, out item);
    }

    public int GetSpecifyFoodCount(int itemId)
    {
        return pick.GetCount(itemId);
    }

    public bool HaveSpecifyFood(int foodId)
    {
        return pick.HaveSpecifyFood(foodId);
    }

    public void Discard()
    {
        pick.Discard();
    }

    public bool PickFromFoodFacility()
    {
        // Takes at most one item per call, and only when the picker has room and the facility
        // hands one out.
        if (!AlreadyFull())
        {
            if (facility.TryTakeOutFood(out var item))
            {
                Pick(item);
                return true;
            }
        }

        return false;
    }

    public override void OnRecycle()
    {
        m_Tree.DisableBehavior();
    }

    public void ApplyUpgrade(int level)
    {
        LoadInfo(level);
        
        var parameters = DictionaryPool<string, object>.Get();

        parameters.Add("buffid", instanceId);
        parameters.Add("buffname", "服务员");
        parameters.Add("levelup", level);

        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", parameters);

        DictionaryPool<string, object>.Release(parameters);
    }

    private void LoadInfo(int level)
    {
        if (RefData.ActorTable.ContainsKey(actorId))
        {
            var info = RefData.ActorTable.ActorsByKey(actorId);

            // Level 0 keeps base speed and capacity; higher levels read upgrade entry level - 1.
            // Example: Capacity 4 at level 1 with CapacityAdd(0) = 2 gives maxCount 6.
            var levelIndex = level - 1;

            m_Tree.SetVariableValue("MoveSpeed"
                ,info.MoveSpeed / 100f
                 + (level == 0 ? 0f : info.SpeedUp(levelIndex)/100f));

            pick.maxCount = info.Capacity
                            + (level == 0 ? 0 : info.CapacityAdd(levelIndex));
        }
    }
}
