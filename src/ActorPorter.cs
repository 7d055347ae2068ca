/*
 * Drives a porter actor whose behavior tree carries raw material from the level's food provider
 * pile to the food facility that most needs filling. Unlock runs Initialize and then Enable.
 * Initialize has to come first because it sets foodProvider and the tree's foodProvidePoint, both
 * of which the tree relies on. Carrying is handed to the PickerCore. The tree's tasks call
 * PickFromRawMatProvider, TryGetFoodFacilityOfMostNeedFill, PutdownEnough and PutDown2Facility,
 * and the last two act on the facility stored by the search. Level data sets move speed and carry
 * capacity.
 */
using RefData;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ActorPorter : ActorBase, IPicker, IUnlock, IUpgrade
{
    [SerializeField] private BehaviorTree m_Tree;
    private IFillRawMatFoodFacility targetFacility;
    public FoodProvider foodProvider;
    public PickerCore pick;

    public void Unlock()
    {
        Initialize();
        Enable();
    }

    public override void Initialize()
    {
        pick.Initialize();
        m_Tree.SetVariableValue("foodProvidePoint", MonoSingleton<GameGlobal>.instance.levelMono.foodProvider.takeRawMatPoint);
        foodProvider = MonoSingleton<GameGlobal>.instance.levelMono.foodProvider;
    }

    public override void Enable()
    {
        var actorData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetActorData(instanceId);
        LoadInfo(actorData.lv);

        m_Tree.EnableBehavior();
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

    internal void PickFromRawMatProvider()
    {
        // Takes from the pile only while the picker has room; the short-circuit keeps a full
        // porter from removing an item it could not hold.
        if (!AlreadyFull() && foodProvider.targetPile.TakeOut(out var item))
        {
            Pick(item);
        }
    }

    public bool TryGetFoodFacilityOfMostNeedFill(out IFillRawMatFoodFacility facility)
    {
        if (Singleton<FoodFacilityMgr>.instance.TryGetFacilityOfMostNeedFillRawMat(out facility))
        {
            // Stored so that PutdownEnough and PutDown2Facility act on this facility until the
            // next successful search.
            this.targetFacility = facility;
            return true;
        }

        return false;
    }

    internal bool PutdownEnough()
    {
        return targetFacility.needFillCount==0;
    }

    internal bool PutDown2Facility()
    {
        // Stops once the facility reports nothing left to fill, before any item leaves the picker.
        if (targetFacility.needFillCount < 1)
        {
            return false;
        }

        if (PutDown(RefData.GeneralTable.Instance.FoodRawMat, out var item))
        {
            targetFacility.Fill(item);

            return true;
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
        parameters.Add("buffname", "搬运工");
        parameters.Add("levelup", level);

        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", parameters);

        DictionaryPool<string, object>.Release(parameters);
    }

    private void LoadInfo(int level)
    {
        if (ActorTable.ContainsKey(actorId))
        {
            var info = ActorTable.ActorsByKey(actorId);

            // Upgrade tables are read at level - 1, so level 1 is the first upgrade entry and
            // level 0 adds no bonus. Example: MoveSpeed 300 at level 2 with SpeedUp(1) = 50 gives
            // 3 + 0.5 = 3.5.
            var levelIndex = level - 1;

            m_Tree.SetVariableValue("MoveSpeed",
                info.MoveSpeed / 100f
                + (level == 0 ? 0f : info.SpeedUp(levelIndex) / 100f));

            pick.maxCount = info.Capacity
                            + (level == 0 ? 0 : info.CapacityAdd(levelIndex));
        }
    }
}
