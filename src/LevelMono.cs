/*
 * Holds one level's scene references and runs its lifecycle. Initialize seeds the save data and
 * model managers from the placed actors and facilities, indexes each object in allObjs by instance
 * id, and builds the unlock tree. Run then enables or hides each object according to whether the
 * save data reports its prerequisite trigger as unlocked, and places the player and camera. Exit
 * empties the shared managers and pools. Calls must go Initialize, Run, Exit, since Run reads the
 * maps Initialize fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelMono : MonoBehaviour {
    [SerializeField]
    public Vector3 playerBornPoint = new Vector3(1, 0, 1);
    [SerializeField]
    public Vector3 customerBornPoint = new Vector3(-1, 0, -1);
    [SerializeField]
    public float customerRange = 1;

    public FoodProvider foodProvider;
    public BBQ[] bbqs;
    public AutoFoodFactory[] juices;
    public DiningTable[] diningTables;
    public UnlockTrigger[] unlockTriggers;
    public UpgradeTrigger[] upgradeTriggers;
    public UpgradePlayerTrigger upgradePlayerTrigger;
    public ActorBase[] actors;
    public UnlockNextLevel unlockNextLevel;
    public WasteContainer wasteContainer;
    public GameMissionCar car;
    /// <summary>
    /// Point the camera snaps to in Run before it switches to following the player.
    /// </summary>
    public Vector3 camOrgPos;

    public BaseObjectInGame[] allObjs;
    /// <summary>
    /// Both maps are filled in Initialize from allObjs, keyed by instanceId; m_UpgradeMap keeps
    /// only the objects that implement IUpgrade.
    /// </summary>
    Dictionary<int, BaseObjectInGame> objMap = new Dictionary<int, BaseObjectInGame>();
    Dictionary<int, IUpgrade> m_UpgradeMap = new Dictionary<int, IUpgrade>();
    public void Initialize() {
        Debug.LogFormat("LevelMono[{0}] Enter!", name);
        // 读取初始数据
        // 升级
        LevelData levelData = PlayerDataManager.instance.PlayerData.currentLevelData;
        // Actor 升级 ==》 初始化模型
        for (int i = 0; i < actors.Length; i++)
        {
            ActorBase actor = actors[i];
            // ActorBBqBoy actors skip the save-data setup but still take part in the manager setup
            // and in Run.
            if (actor is ActorBBqBoy) continue;
            levelData.SetupActors(actor.instanceId, actor.actorId);
        }
        for (int i = 0; i < bbqs.Length; i++)
        {
            BBQ bbq = bbqs[i];
            levelData.SetupFacility(bbq.instanceId, bbq.buildId);
        }
        for (int i = 0; i < juices.Length; i++)
        {
            AutoFoodFactory juice = juices[i];
            levelData.SetupFacility(juice.instanceId, juice.buildId);
        }
        levelData.SetupFacility(foodProvider.instanceId, foodProvider.buildId);

        // The model managers are refreshed only after every actor and facility has been registered
        // in levelData.
        ActorModelMgr.instance.Update();
        FacilityModelMgr.instance.Update();

        // Clearing first lets Initialize run again on the same component. Dictionary.Add throws if
        // two entries in allObjs share an instanceId.
        objMap.Clear();
        m_UpgradeMap.Clear();

        for (int i = 0; i < allObjs.Length; i++)
        {
            BaseObjectInGame obj = allObjs[i];
            objMap.Add(obj.instanceId, obj);
            if (obj is IUpgrade) {
                m_UpgradeMap.Add(obj.instanceId, (IUpgrade)obj);
            }
        }

        ActorMgr.instance.SetupNoMgr(actors);
        Food2FoodFacilityInfo.instance.Setup(bbqs);
        Food2FoodFacilityInfo.instance.Setup(juices);
        DiningTableMgr.instance.Setup(diningTables);
        UpgradeTriggerMgr.instance.Setup(upgradeTriggers);
        FoodFacilityMgr.instance.Setup(bbqs);
        FoodUnlockData.instance.Setup(bbqs);
        FoodUnlockData.instance.Setup(juices);

        NextLevelGuide.instance.Initialize();
        
        TrashGuide.instance.Initialize();
        // 存档中检索节点关系
        BuildUnlockRelation();
    }
    /// <summary>
    /// Must follow Initialize. An object with a node in nodeMap is enabled only when its pre
    /// trigger is unlocked in the save data; otherwise its GameObject is deactivated. Objects
    /// without a node are handled per kind, as noted below. Enabled food facilities and dining
    /// tables raise the counts that gate upgrading.
    /// </summary>
    public void Run() {
        // 食物创造器
        if (foodProvider) {
            // A provider outside the unlock tree is always enabled.
            if (nodeMap.ContainsKey(foodProvider.instanceId))
            {
                int instanceId = foodProvider.instanceId;
                TreeNode node = nodeMap[instanceId];
                bool ifTriggerUnlock = PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre);
                if (ifTriggerUnlock)
                {
                    foodProvider.Initialize();
                    foodProvider.Enable();
                }
                else
                {
                    foodProvider.gameObject.SetActive(false);
                }
            }
            else
            {
                foodProvider.Initialize();
                foodProvider.Enable();
            }
        }

        // 升级面板
        for (int i = 0; i < upgradeTriggers.Length; i++)
        {
            UpgradeTrigger upgradeTrigger = upgradeTriggers[i];
            // Every upgrade trigger starts hidden; RefreshAllUpgradeTriggers at the end of Run
            // decides which to show.
            upgradeTrigger.Initialize();
            upgradeTrigger.Hide();
        }

        // 解锁器
        for (int i = 0; i < unlockTriggers.Length; i++)
        {
            UnlockTrigger unlockTrigger = unlockTriggers[i];
            unlockTrigger.Initialize();

            int instanceId = unlockTrigger.instanceId;
            // Unlock triggers outside the tree keep the active state the scene gave them.
            if (!nodeMap.ContainsKey(instanceId))
                continue;// 没有在关系表中
            TreeNode node = nodeMap[instanceId];


            // 如果node.pre没解锁，说明这个trigger可能还在锁着呢，所以隐藏他
            // 这个条件一定要满足，不然前置条件没解锁，这个trigger就会出现它应该解锁之前就走上来了（这个trigger挡住场景了）
            

            // 如果可解锁，看看是否进入了下一轮的解锁序列了
            // 如果下一轮解锁序列node.value已进入，那么当前trigger可以隐藏了
            // 否则显示
            bool ifPrenodeunlocked = PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre);
            bool ifValuenodeunlocked = PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.value);

            // Shown only while its prerequisite is unlocked and it is not yet unlocked itself. If
            // the pre is unlocked and the trigger itself is locked, it shows. If the trigger is
            // already unlocked, or the pre is locked, it hides.
            if (ifPrenodeunlocked) {
                if (ifValuenodeunlocked)
                    unlockTrigger.Hide();
                else
                    unlockTrigger.Show();
            }
            else
                unlockTrigger.Hide();
        }

        // BBQ烤架
        for (int i = 0; i < bbqs.Length; i++)
        {
            BBQ bbq = bbqs[i];
            int instanceId = bbq.instanceId;
            // BBQs outside the tree are neither enabled nor counted, unlike the juice machines
            // below.
            if (!nodeMap.ContainsKey(instanceId))
                continue;// 没有在关系表中
            TreeNode node = nodeMap[instanceId];
            // 考察烤架是否能被解锁
            if (PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre))
            {
                // Each enabled facility counts toward CanUpgrade and unlocks the foods tied to its
                // build.
                AddFoodFacilityCount();
                FoodUnlockData.instance.UnlockFoodByBuild(instanceId);
                bbq.Initialize();
                bbq.Enable();
            }
            else // 未解锁，隐藏之
            {
                bbq.gameObject.SetActive(false);
            }
        }
        // 果汁机
        for (int i = 0; i < juices.Length; i++)
        {
            AutoFoodFactory juice = juices[i];
            int instanceId = juice.instanceId;
            // Juice machines outside the tree count as unlocked and are enabled at once.
            if (!nodeMap.ContainsKey(instanceId))
            {
                AddFoodFacilityCount();
                FoodUnlockData.instance.UnlockFoodByBuild(instanceId);
                juice.Initialize();
                juice.Enable();
                continue;// 没有在关系表中
            }
            TreeNode node = nodeMap[instanceId];
            // 考察果汁机是否能被解锁
            if (PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre))
            {
                AddFoodFacilityCount();
                FoodUnlockData.instance.UnlockFoodByBuild(instanceId);
                juice.Initialize();
                juice.Enable();
            }
            else // 未解锁，隐藏之
            {
                juice.gameObject.SetActive(false);                
            }
            
        }


        // 餐桌
        for (int i = 0; i < diningTables.Length; i++)
        {
            DiningTable table = diningTables[i];
            int instanceId = table.instanceId;
            // A table outside the tree is skipped and never counted, so it cannot satisfy
            // CanUpgrade.
            if (!nodeMap.ContainsKey(instanceId))
                continue;// 没有在关系表中
            TreeNode node = nodeMap[instanceId];
            // 考察餐桌是否能被解锁
            if (PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre))
            {
                AddDiningTableCount();
                table.Initialize();
                table.Enable();
            }
            else
            {
                table.gameObject.SetActive(false);
            }
        }

        // 角色
        for (int i = 0; i < actors.Length; i++)
        {
            ActorBase actor = actors[i];
            int instanceId = actor.instanceId;
            // Actors outside the tree are always enabled.
            if (!nodeMap.ContainsKey(instanceId)) {
                actor.Initialize();
                actor.Enable();
                continue;// 没有在关系表中
            }
            TreeNode node = nodeMap[instanceId];
            // 考察角色是否能被解锁
            if (PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre))
            {
                actor.Initialize();
                actor.Enable();
            }
            else
            {
                actor.gameObject.SetActive(false);
            }
        }

        // 跳转至下一关卡
        if (unlockNextLevel)
        {
            int currentLevel = PlayerDataManager.instance.PlayerData.currentLevelData.id;
            // The price is taken from the level table when it has a row for the current level;
            // otherwise needCoins keeps its existing value.
            if (RefData.LevelTable.ContainsKey(currentLevel)) {
                RefData.Level currentLevelRef = RefData.LevelTable.LevelsByKey(currentLevel);
                unlockNextLevel.needCoins = currentLevelRef.Price;
            }
            unlockNextLevel.Initialize();
            int instanceId = unlockNextLevel.instanceId;
            // Outside the tree, the next-level gate is always shown.
            if (nodeMap.ContainsKey(instanceId))
            {
                TreeNode node = nodeMap[instanceId];
                if (PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre))
                {
                    unlockNextLevel.Show();
                }
                else
                {
                    unlockNextLevel.Hide();
                }
            }
            else {
                unlockNextLevel.Show();
            }
            
        }

        // 升级面板
        if (upgradePlayerTrigger != null) {
            upgradePlayerTrigger?.Initialize();
            upgradePlayerTrigger.Hide();
        }

        // The guide starts only on level 1, and only while it is incomplete.
        if (!Singleton<GuideController>.instance.IsCompleted() && PlayerDataManager.instance.PlayerData.currentLevel == 1) {
            Singleton<GuideController>.instance.EnterCurrentStep();
        }

        // 重置主角位置，取出摇杆
        GameGlobal.instance.player.gameObject.SetActive(false);
        GameGlobal.instance.player.m_Joystick.gameObject.SetActive(false);
        GameGlobal.instance.cameraCtrl.FocusTarget(camOrgPos);
        GameGlobal.instance.player.transform.position = playerBornPoint;
        GameGlobal.instance.player.gameObject.SetActive(true);
        GameGlobal.instance.player.m_Joystick.gameObject.SetActive(true);
        GameGlobal.instance.cameraCtrl.FocusTarget(GameGlobal.instance.player.transform);
        GameGlobal.instance.cameraCtrl.AlwaysFocus(GameGlobal.instance.player.transform);

        // Called last because it depends on the facility and table counts accumulated above.
        RefreshAllUpgradeTriggers();
    }


    /// <summary>
    /// Empties the shared managers and pools this level filled and calls Discard on the player and
    /// on each IPicker actor. It also resets the counts and calls UnInitialize on the upgrade
    /// triggers, which removes their message listeners. This leaves the next level's Initialize
    /// starting from empty managers; UpgradeTriggerMgr.Add, for one, throws on an id it already
    /// holds.
    /// </summary>
    public void Exit() {
        // 食物设施
        FoodFacilityMgr.instance.Clear();
        Food2FoodFacilityInfo.instance.Clear();
        DiningTableMgr.instance.Clear();
        FoodUnlockData.instance.Clear();

        // 角色
        ActorMgr.instance.RecycleAllActor();
        ActorMgr.instance.ClearNoMgrActors();

        // 道具
        GameItemMgr.instance.RecycleAll();

        // 餐桌
        DiningTableMgr.instance.Clear();

        // 升级
        UpgradeTriggerMgr.instance.Clear();

        // 点单
        WUGUIFoodOrderMgr.instance.RecycleAll();
        Singleton<WUGUIFoodOrderItemMgr>.instance.RecycleAll();
        WUGUIWordTipsMgr.instance.RecycleAll();
        WUGUIBubbleMgr.instance.RecycleAll();
        WUGUIRewardTipsMgr.instance.RecycleAll();
        FoodOrderMgr.instance.Clear();

        // 玩家携带的物品
        GameGlobal.instance.player.Discard();
        for (int i = 0; i < actors.Length; i++)
        {
            ActorBase actor = actors[i];
            if (actor is IPicker) {
                ((IPicker)actor).Discard();
            }
        }

        // 金钱
        CoinMgr.instance.RecycleAll();

        // 特效
        SfxMgr.instance.RecycleAll();

        // Reset so CanUpgrade is false until the next Run counts again.
        ClearFoodFacilityAndDiningTableCount();

        // 升级面板
        for (int i = 0; i < upgradeTriggers.Length; i++)
        {
            upgradeTriggers[i].UnInitialize();
        }
        if (upgradePlayerTrigger != null) {
            upgradePlayerTrigger?.UnInitialize();
        }

        // 解锁门
        NextLevelGuide.instance.UnInitialize();

        // 垃圾桶指引
        TrashGuide.instance.UnInitialize();

        // 箭头指引
        Singleton<GuidePointerMgr>.instance.RecycleAll();

        // 清空引导
        Singleton<GuideController>.instance.ForceComplete();
    }

    public Vector3 GetCustomerBornPoint() {
        // Random.insideUnitCircle returns an offset of length at most 1, applied on x and z, so
        // customers spawn within one unit of customerBornPoint at its height. For example, offset
        // (0.5, -0.2) from (-1, 0, -1) gives (-0.5, 0, -1.2).
        Vector2 offset = Random.insideUnitCircle;
        Vector3 customerPoint = customerBornPoint;
        customerPoint.x += offset.x;
        customerPoint.z += offset.y;
        return customerPoint;
    }
    
    // 存储关系
    
    Dictionary<int, TreeNode> nodeMap = new Dictionary<int, TreeNode>();
    /// <summary>
    /// Links every unlock trigger to each object in its nextUnlockObjs. A node may first be created
    /// as a child and later reached as a trigger, or the reverse, so both paths reuse an existing
    /// node. For example, trigger 10 listing objects 20 and 30 yields node 10 with nextNodes [20,
    /// 30], and nodes 20 and 30 with pre 10.
    /// </summary>
    public void BuildUnlockRelation() {
        nodeMap.Clear();

        for (int i = 0; i < unlockTriggers.Length; i++)
        {
            UnlockTrigger trigger = unlockTriggers[i];
            int triggerInstanceId = trigger.instanceId;
            TreeNode node;
            if (nodeMap.ContainsKey(triggerInstanceId))
            {
                node = nodeMap[triggerInstanceId];
            }
            else
            {
                node = new TreeNode();
                node.value = triggerInstanceId;
                node.type = trigger.type;
                nodeMap.Add(triggerInstanceId, node);
            }

            for (int j = 0; j < trigger.nextUnlockObjs.Length; j++)
            {
                GameObject nextUnlockObj = trigger.nextUnlockObjs[j];
                // Empty slots in nextUnlockObjs are skipped.
                if (nextUnlockObj == null) { continue; }

                // Each listed object needs a BaseObjectInGame component; its instanceId becomes
                // the child's key.
                BaseObjectInGame unlockBase = nextUnlockObj.GetComponent<BaseObjectInGame>();
                int unlockObjId = unlockBase.instanceId;

                TreeNode subNode;
                if (nodeMap.ContainsKey(unlockObjId))
                {
                    subNode = nodeMap[unlockObjId];
                    // 因为每个subNode的pre都指向前置trigger，且每个subNode的pre不能互相矛盾
                    // 所以这里要报错一下
                    if (subNode.pre != 0 && subNode.pre != trigger.instanceId)
                    {
                        Debug.LogErrorFormat(nextUnlockObj, "unlockTrigger[{0}] 和 unlockTrigger[{1}] 都可以解锁[{2}]???", subNode.pre, trigger.instanceId, nextUnlockObj.name);
                    }
                    // 这里表示 每个subNode只能被一个trigger解锁
                    subNode.pre = triggerInstanceId;
                }
                else
                {
                    subNode = new TreeNode();
                    subNode.pre = triggerInstanceId;
                    subNode.value = unlockObjId;
                    subNode.type = unlockBase.type;
                    nodeMap.Add(unlockObjId, subNode);
                }
                node.nextNodes.Add(subNode);
            }
        }
    }
    /// <summary>
    /// These lookups use the dictionary indexer, so an id missing from allObjs, or not implementing
    /// IUpgrade for GetUpgradeObj, throws rather than returning null.
    /// </summary>
    public IUpgrade GetUpgradeObj(int instanceId) {
        return m_UpgradeMap[instanceId];
    }
    public GameObjectType GetGameObjType(int instanceId) {
        return objMap[instanceId].type;
    }
    public BaseObjectInGame GetGameObj(int instanceId) {
        return objMap[instanceId];
    }
    // 餐桌+设施的数量达到两个，开启检测
    int m_FoodFacilityCount = 0;
    int m_DiningTableCount = 0;
    public void AddFoodFacilityCount() {
        m_FoodFacilityCount += 1;
    }
    public void AddDiningTableCount() {
        m_DiningTableCount += 1;
    }
    public void ClearFoodFacilityAndDiningTableCount(){
        m_FoodFacilityCount = 0;
        m_DiningTableCount = 0;
    }
    /// <summary>
    /// True once at least one food facility and at least one dining table have been enabled.
    /// </summary>
    public bool CanUpgrade() {
        return m_FoodFacilityCount > 0 && m_DiningTableCount > 0;
    }
    /// <summary>
    /// Does nothing until CanUpgrade holds, which leaves the triggers hidden as Run left them.
    /// </summary>
    public void RefreshAllUpgradeTriggers() {
        if (!CanUpgrade()) {
            return;
        }
        for (int i = 0; i < upgradeTriggers.Length; i++)
        {
            UpgradeTrigger trigger = upgradeTriggers[i];
            int instanceId = trigger.upgradeInstanceId;
            // Visibility follows the unlock state of the object being upgraded
            // (upgradeInstanceId), not of the trigger itself. An object outside the tree always
            // shows its trigger.
            if (nodeMap.ContainsKey(instanceId))
            {
                TreeNode node = nodeMap[instanceId];
                bool ifTriggerUnlock = PlayerDataManager.instance.PlayerData.IsTriggerUnlock(node.pre);
                if (ifTriggerUnlock)
                {
                    trigger.Show();
                }
                else
                {
                    trigger.Hide();
                }
            }
            else
            {
                trigger.Show();
            }
        }

        // The player upgrade pad shows whenever upgrading is allowed.
        if (upgradePlayerTrigger != null) {
            upgradePlayerTrigger.Show();
        }
    }

	public Vector3[] adTriggerPosArray;
	private int adIdx;
	public Vector3 GetAdPos(){ 
        if (adTriggerPosArray == null || adTriggerPosArray.Length == 0) {
            return Vector3.zero;
        }

        // Cycles through the positions in order: with three entries, successive calls return
        // indices 0, 1, 2, 0. An unset or empty array gives Vector3.zero.
        int pos = adIdx % adTriggerPosArray.Length;
		adIdx++;
		return adTriggerPosArray[pos];
	}
}
