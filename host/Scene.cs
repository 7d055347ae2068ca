// The start: what Unity loads before it calls the scripts. The main scene (cameras, canvases, GameGlobal
// with the player) and the prefabs the game loads by path are authored data; this builds only what the
// code dereferences, with the ids of src/Resources/Data/RefData.json.
using System;
using System.IO;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    // Tests pass this as the Collider of OnTriggerEnter/Stay/Exit: the player standing in a trigger.
    public static Collider PlayerCollider => GameGlobal.instance.player.GetComponent<Collider>();

    public static Framework Boot(string persistentDataPath)
    {
        Directory.CreateDirectory(persistentDataPath);
        Application.persistentDataPath = persistentDataPath;
        Engine.buildingAssets = true;
        RegisterPrefabs();
        Engine.buildingAssets = false;
        return BuildScene();
    }

    static Framework BuildScene()
    {
        var cameraCtrl = Child(null, "Main Camera", typeof(Camera)).AddComponent<CameraController>();
        cameraCtrl.tag = "MainCamera";
        cameraCtrl.transform.position = new Vector3(0, 12, -10);
        cameraCtrl.transform.rotation = Quaternion.Euler(50, 0, 0);
        var uiCamera = Child(null, "UICamera", typeof(Camera)).GetComponent<Camera>();

        var canvasManager = Child(null, "UIRoot").AddComponent<CanvasManager>();
        var layers = (UILayer[])Enum.GetValues(typeof(UILayer));
        canvasManager.canvasInfos = Array.ConvertAll(layers, layer => new CanvasInfo
        {
            uiLayer = layer,
            canvas = Ui(canvasManager.transform, "Canvas_" + layer, typeof(Canvas)).GetComponent<Canvas>()
        });
        Ui(canvasManager.canvasInfos[(int)UILayer.Top].canvas.transform, "GUITransition", typeof(GUITransition));

        var joystick = Ui(canvasManager.canvasInfos[(int)UILayer.Normal].canvas.transform, "Joystick").AddComponent<Joystick>();
        var bg = Ui(joystick.transform, "Bg");
        var centerMark = Ui(bg.transform, "CenterMark");
        bg.SetActive(false);
        Set(joystick, "bg", bg.transform);
        Set(joystick, "centerMark", centerMark.transform);
        Set(joystick, "guide", Ui(joystick.transform, "Guide"));

        var global = Child(null, "GameGlobal").AddComponent<GameGlobal>();
        var player = Child(global.transform, "Player", typeof(Rigidbody), typeof(BoxCollider), typeof(AnimationMotor)).AddComponent<PlayerController>();
        player.m_Joystick = joystick;
        Set(player, "m_Anim", player.GetComponent<AnimationMotor>());
        Set(player, "m_CameraCtrl", cameraCtrl);
        player.pick = Picker(player.transform);
        player.body = Child(player.transform, "Body").transform;
        player.buffSfx = Child(player.transform, "BuffSfx");
        Set(cameraCtrl, "target", player.transform);
        global.player = player;
        global.cameraCtrl = cameraCtrl;
        global.guideArrows = Child(global.transform, "GuideArrows").AddComponent<GuideArrows>();
        Set(global.guideArrows, "player", player);

        var goFramework = Child(null, "Framework");
        goFramework.SetActive(false);
        var framework = goFramework.AddComponent<Framework>();
        framework.mainCamera = cameraCtrl.GetComponent<Camera>();
        framework.uiCamera = uiCamera;
        framework.canvasManager = canvasManager;
        framework.gameGlobal = global;
        goFramework.SetActive(true);
        return framework;
    }

    static void RegisterPrefabs()
    {
        var loading = Screen<GUIMonoLoading>("Win_loading");
        loading.ageBtn = Button(loading.transform, "AgeBtn");
        loading.ageTips = Ui(loading.transform, "AgeTips");
        loading.ageBg = Button(loading.ageTips.transform, "AgeBg");

        var main = Screen<GUIMonoMain>("Win_Main");
        main.coinLabel = Label(main.transform, "CoinLabel");
        main.guideGo = Button(main.transform, "GuideGo");
        main.settingBtn = Button(main.transform, "SettingBtn");
        main.buffGo = Ui(main.transform, "Buff");
        main.buffDurationLabel = Label(main.buffGo.transform, "DurationLabel");
        main.pick = Ui(main.transform, "Pick").AddComponent<GUISubMonoPick>();
        main.pick.layout = Ui(main.pick.transform, "Root").AddComponent<SimpleGroupLayout>();
        main.pick.layout.m_Padding = new RectOffset();
        main.pick.root = main.pick.layout.transform;
        main.pick.itemTemplate = Ui(main.pick.transform, "Item");
        Label(Ui(main.pick.itemTemplate.transform, "Ico_boxNum").transform, "NumLabel");
        Ui(main.pick.itemTemplate.transform, "Icon", typeof(Image));

        var setting = Screen<GUIMonoSetting>("Win_Setting");
        setting.userBtn = Button(setting.transform, "UserBtn");
        setting.privacyBtn = Button(setting.transform, "PrivacyBtn");
        setting.identifyBtn = Button(setting.transform, "IdentifyBtn");
        setting.privacySettingBtn = Button(setting.transform, "PrivacySettingBtn");
        setting.closeBtn = Button(setting.transform, "Btn_Close");

        var guideTips = Screen<GUIMonoGuideTips>("Win_GuideTips");
        guideTips.desLabel = Label(guideTips.transform, "DesLabel");

        var adTips = Screen<GUIMonoADTips>("Win_AdTips");
        adTips.cancleBtn = Button(adTips.transform, "CancleBtn").AddComponent<UnityEngine.UI.Button>();
        adTips.watchBtn = Button(adTips.transform, "WatchBtn").AddComponent<UnityEngine.UI.Button>();
        adTips.label = Label(adTips.transform, "Label");

        Screen<GUIMonoCangratulation>("Win_Cangratulation");

        // World UI: order bubbles and their rows, word tips, bubbles, reward tips.
        Resources.Register("BuildRes/UI/WGUIFoodOrder", Ui(null, "WGUIFoodOrder", typeof(WUGUIFoodOrder)));
        var orderItem = Ui(null, "WGUIFoodOrderItem").AddComponent<WUGUIFoodOrderItem>();
        orderItem.icon = Ui(orderItem.transform, "Icon", typeof(Image)).GetComponent<Image>();
        orderItem.text = Ui(orderItem.transform, "Num", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        Resources.Register("BuildRes/UI/WGUIFoodOrderItem", orderItem.gameObject);
        Resources.Register("BuildRes/UI/WGUIWordTips", WordTips("WGUIWordTips"));
        Resources.Register("BuildRes/UI/WGUIBubbleItem", WordTips("WGUIBubbleItem"));
        var reward = Ui(null, "WGUIRewardTips").AddComponent<WUGUIRewardTips>();
        reward.text = Label(reward.transform, "Num");
        reward.img = Ui(reward.transform, "Icon", typeof(Image)).GetComponent<Image>();
        Resources.Register("BuildRes/UI/WGUIRewardTips", reward.gameObject);

        // SFX table routes: one-shot effects, each recycled after its life.
        foreach (var name in new[] { "Eat", "Unlock", "Upgrade", "NextLevel" })
        {
            var sfx = Child(null, name).AddComponent<SfxMono>();
            Set(sfx, "m_HaveLife", true);
            Set(sfx, "m_LifeTime", 1f);
            Resources.Register("BuildRes/Sfx/" + name, sfx.gameObject);
        }

        Resources.Register("BuildRes/Guide/Pointer", Child(null, "Pointer"));
        Resources.Register("BuildRes/GoldCoin/Prefabs/GoldCoin", Child(null, "GoldCoin", typeof(Rigidbody)));

        var display = ScriptableObject.CreateInstance<GameDisplayParams>();
        display.coinPhysics = new GameDisplayParams.CoinPhysicsParameter();
        display.unlockTriggerParams = new GameDisplayParams.UnlockTriggerParams();
        display.resCostParams = new GameDisplayParams.ResCostDisplayParams { yCurve = new AnimationCurve() };
        Resources.Register("BuildRes/Configs/GameDisplayParams", display);

        // Actor table Model paths: 2001 and 2002 customers, 3001 the waiter, 3002 the porter.
        Resources.Register("BuildRes/Actors/Customer1", Customer("Customer1", 2001).gameObject);
        Resources.Register("BuildRes/Actors/Customer2", Customer("Customer2", 2002).gameObject);
        Resources.Register("BuildRes/Actors/Waiter", Worker<ActorWaiter>(null, "Waiter", 3001).gameObject);
        Resources.Register("BuildRes/Actors/Porter", Worker<ActorPorter>(null, "Porter", 3002).gameObject);

        // Level table LevelModel paths (levels 1 and 2).
        Resources.Register("BuildRes/Levels/Level1", Level("Level1"));
        Resources.Register("BuildRes/Levels/Level2", Level("Level2"));
    }

    // A level: one of each thing a level uses. Guide table paths: FoodProvider/TakePile, UnlockTriggers/UnlockBBQ,
    // BBQ/RawMatPile, BBQ/FoodPile, UnlockTriggers/UnlockTable1, DiningTable1. Instance ids (keys of the save):
    // 1 cart, 2 BBQ, 3 juice machine, 4 table, 5 waiter, 6 porter, 11-13 unlock triggers, 20 next level.
    static GameObject Level(string name)
    {
        var level = Child(null, name).AddComponent<LevelMono>();
        var root = level.transform;
        level.customerBornPoint = new Vector3(0, 0, -12);
        level.adTriggerPosArray = new[] { new Vector3(6, 0, -6) };

        // The cart: building 101, brings raw meat (item 4) from start to end and unloads it on its take pile.
        var cart = Place<FoodProvider>(root, "FoodProvider", -6, 6);
        Facility(cart, 1, 101);
        cart.start = Point(cart.transform, "Start", -6, 0);
        cart.end = Point(cart.transform, "End", 0, 0);
        cart.car = Point(cart.transform, "Car", -6, 0);
        cart.pile = Pile(cart.car, 2);
        var takePile = Place<ColliderTriggerListener>(cart.transform, "TakePile", 0, -2);
        cart.targetPile = Pile(takePile.transform, 2);
        takePile.onTriggerStayEvent = new ColliderTriggerListener.ColliderTriggerEvent();
        takePile.onTriggerStayEvent.AddPersistentListener(cart.OnTargetPileTriggerStay);

        // The BBQ: building 201, grills raw meat into skewers (item 2).
        var bbq = Place<BBQ>(root, "BBQ", 0, 6);
        Facility(bbq, 2, 201);
        bbq.genProductId = 2;
        Set(bbq, "m_FoodsOfProducible", new[] { 2 });
        bbq.sr = Point(bbq.transform, "Icon", 0, 0, 2).gameObject.AddComponent<SpriteRenderer>();
        bbq.smokeSfx = Child(bbq.transform, "Smoke");
        bbq.rawMatListener = Place<ColliderTriggerListener>(bbq.transform, "RawMatPile", -1.5f, -2);
        bbq.productsListener = Place<ColliderTriggerListener>(bbq.transform, "FoodPile", 1.5f, -2);
        bbq.rawMatPile = Pile(bbq.rawMatListener.transform, 2);
        bbq.productPile = Pile(bbq.productsListener.transform, 2);
        bbq.bbqPile = Pile(Point(bbq.transform, "Grill", 0, 0), 3);
        var cook = Place<ActorBBqBoy>(bbq.transform, "Cook", 0, 1.5f);
        cook.motor = cook.gameObject.AddComponent<AnimationMotor>();
        Set(bbq, "bbqBoy", cook);

        // The juice machine: building 301, makes juice (item 3) by itself.
        var juice = Place<AutoFoodFactory>(root, "JuiceMachine", 6, 6);
        Facility(juice, 3, 301);
        juice.genProductId = 3;
        Set(juice, "m_FoodsOfProducible", new[] { 3 });
        Set(juice, "m_Pile", Pile(juice.transform, 2));

        var table = Place<DiningTable>(root, "DiningTable1", 0, -4);
        table.instanceId = 4;
        table.type = GameObjectType.FoodFacility;
        table.seats = new[] { Point(table.transform, "Seat1", -1.5f, 0), Point(table.transform, "Seat2", 1.5f, 0) };
        Set(table, "m_Pile", Pile(Point(table.transform, "Plate", 0, 0, 1), 2));
        Set(table, "m_UIRoot", Point(table.transform, "UIRoot", 0, 0, 2));

        var waiter = Worker<ActorWaiter>(root, "Waiter", 3001);
        waiter.instanceId = 5;
        waiter.transform.localPosition = new Vector3(4, 0, 0);
        var porter = Worker<ActorPorter>(root, "Porter", 3002);
        porter.instanceId = 6;
        porter.transform.localPosition = new Vector3(-4, 0, 0);

        // The unlock tree: UnlockBBQ opens the BBQ and UnlockTable1, which opens the table and UnlockWorker,
        // which opens the waiter and the porter. The player starts with 20 coins (GameDisplayParams.originalCoin).
        var unlocks = Child(root, "UnlockTriggers").transform;
        var unlockWorker = Unlock(unlocks, "UnlockWorker", 13, 50, 4, -1, waiter.gameObject, porter.gameObject);
        var unlockTable = Unlock(unlocks, "UnlockTable1", 12, 10, 0, -4, table.gameObject, unlockWorker.gameObject);
        var unlockBbq = Unlock(unlocks, "UnlockBBQ", 11, 10, 0, 6, bbq.gameObject, unlockTable.gameObject);

        var upgrade = Place<UpgradeTrigger>(root, "UpgradeBBQ", 3, 4);
        upgrade.upgradeInstanceId = bbq.instanceId;
        Dress(upgrade, "m_LvLabel");
        var upgradeWaiter = Place<UpgradeTrigger>(root, "UpgradeWaiter", 5, -1);
        upgradeWaiter.upgradeInstanceId = waiter.instanceId;
        Dress(upgradeWaiter, "m_LvLabel");
        var upgradePlayer = Place<UpgradePlayerTrigger>(root, "UpgradePlayer", -4, -2);
        Dress(upgradePlayer, "m_LvLabel");

        var nextLevel = Place<UnlockNextLevel>(root, "NextLevel", 8, -8);
        nextLevel.instanceId = 20;
        Set(nextLevel, "m_ProgressLabel", Label3D(nextLevel.transform, "Progress"));
        Set(nextLevel, "body", Child(nextLevel.transform, "Body").transform);
        Tips(nextLevel);

        var car = Place<GameMissionCar>(root, "MissionCar", 20, -10);
        car.originPosition = new Vector3(20, 0, -10);
        car.boardingLocation = car.getOffPostion = new Vector3(10, 0, -10);
        car.gameObject.SetActive(false);

        level.foodProvider = cart;
        level.bbqs = new[] { bbq };
        level.juices = new[] { juice };
        level.diningTables = new[] { table };
        level.unlockTriggers = new[] { unlockBbq, unlockTable, unlockWorker };
        level.upgradeTriggers = new[] { upgrade, upgradeWaiter };
        level.upgradePlayerTrigger = upgradePlayer;
        level.actors = new ActorBase[] { waiter, porter };
        level.unlockNextLevel = nextLevel;
        level.wasteContainer = Place<WasteContainer>(root, "WasteContainer", -8, -4);
        level.car = car;
        level.allObjs = new BaseObjectInGame[] { cart, bbq, juice, table, waiter, porter, unlockBbq, unlockTable, unlockWorker, nextLevel };
        return level.gameObject;
    }

    static UnlockTrigger Unlock(Transform parent, string name, int instanceId, int needCoins, float x, float z, params GameObject[] next)
    {
        var trigger = Place<UnlockTrigger>(parent, name, x, z);
        trigger.instanceId = instanceId;
        trigger.needCoins = needCoins;
        trigger.nextUnlockObjs = next;
        Dress(trigger);
        return trigger;
    }

    // What the unlock and upgrade triggers bind: a progress label, a body to scale, a time locker, more labels,
    // and the zone that shows their tip.
    static void Dress(MonoBehaviour trigger, params string[] labels)
    {
        Set(trigger, "m_ProgressLabel", Label3D(trigger.transform, "Progress"));
        Set(trigger, "body", Child(trigger.transform, "Body").transform);
        Set(trigger, "m_TimeLocker", new TimeLocker());
        foreach (var label in labels)
        {
            Set(trigger, label, Label3D(trigger.transform, label));
        }
        Tips(trigger);
    }

    // A trigger zone wired to the trigger's OnTipsTriggerEnter and OnTipsTriggerExit.
    static void Tips(MonoBehaviour trigger)
    {
        var zone = Place<ColliderTriggerListener>(trigger.transform, "Tips", 0, 0);
        zone.onTriggerEnterEvent = new ColliderTriggerListener.ColliderTriggerEvent();
        zone.onTriggerEnterEvent.AddPersistentListener(Listener(trigger, "OnTipsTriggerEnter"));
        zone.onTriggerExitEvent = new ColliderTriggerListener.ColliderTriggerEvent();
        zone.onTriggerExitEvent.AddPersistentListener(Listener(trigger, "OnTipsTriggerExit"));
    }

    static UnityAction<Collider> Listener(MonoBehaviour target, string method)
    {
        return (UnityAction<Collider>)Delegate.CreateDelegate(typeof(UnityAction<Collider>), target, method);
    }

    static void Facility(Facility facility, int instanceId, int buildId)
    {
        facility.instanceId = instanceId;
        facility.buildId = buildId;
        facility.type = GameObjectType.FoodFacility;
    }

    static GameItemPile Pile(Transform at, int stacks)
    {
        var pile = new GameItemPile { piles = new Transform[stacks] };
        for (int i = 0; i < stacks; i++)
        {
            pile.piles[i] = Point(at, "Stack" + i, i * 0.5f, 0);
        }
        return pile;
    }

    static PickerCore Picker(Transform owner)
    {
        var pick = new PickerCore();
        Set(pick, "m_Dish", Point(owner, "Dish", 0, 0.6f, 1.2f));
        return pick;
    }

    static ActorCustomer Customer(string name, int actorId)
    {
        var customer = Actor<ActorCustomer>(null, name, actorId);
        Set(customer, "m_Anim", customer.GetComponent<AnimationMotor>());
        return customer;
    }

    static T Worker<T>(Transform parent, string name, int actorId) where T : ActorBase
    {
        var worker = Actor<T>(parent, name, actorId);
        Set(worker, "pick", Picker(worker.transform));
        return worker;
    }

    static T Actor<T>(Transform parent, string name, int actorId) where T : ActorBase
    {
        var actor = Child(parent, name, typeof(NavMeshAgent), typeof(AnimationMotor), typeof(BehaviorTree)).AddComponent<T>();
        actor.actorId = actorId;
        var tree = actor.GetComponent<BehaviorTree>();
        tree.RootTask = actor is ActorCustomer ? CustomerGraph() : actor is ActorWaiter ? WaiterGraph() : PorterGraph();
        Set(actor, "m_Tree", tree);
        return actor;
    }

    // The actors' behaviour trees: the game's own tasks over the variables the actors set.
    // A customer walks to the seat, faces the table, orders, eats what is on the plate until the order is
    // completed, walks back and is recycled.
    static Task CustomerGraph() => Of<Sequence>(
        Move("SeatPoint"),
        new LookAtTarget { targetPos = Var<SharedVector3>("TablePoint"), maxLookAtRotationDelta = 10f },
        new OrderFood(),
        Of<UntilSuccess>(Of<Sequence>(
            Of<ReturnSuccess>(Of<Sequence>(new HaveFoodToEat(), new EatFood { eatDuration = 1f })),
            new IsFoodOrderCompleted { isCompleted = Var<SharedBool>("IsOrderCompleted") })),
        Move("BornPoint"),
        new RecycleActor());

    // The porter, over and over: takes raw meat at the cart until full (TakeRawMat then fails), carries it
    // to the facility that most needs it and puts it down there (TakeOutRawMat fails once done).
    static Task PorterGraph() => Of<Repeater>(Of<Sequence>(
        Move("foodProvidePoint"),
        Of<ReturnSuccess>(new TakeRawMat()),
        new HaveFacilityNeedFillRawMat { fillPoint = Var<SharedVector3>("fillPoint") },
        Move("fillPoint"),
        new TakeOutRawMat()));

    // The waiter, over and over, the first branch that succeeds: serves the food in hand to a table that wants
    // it (TakeOutFood fails once the order has enough of it), drops food nobody wants, fetches food for an order.
    static Task WaiterGraph() => Of<Repeater>(Of<Selector>(
        Of<Sequence>(new HaveFoodToSend(), new TryDetermineDiningTable { tableTransform = Var<SharedVector3>("tableTransform") },
            Move("tableTransform"), Of<ReturnSuccess>(new TakeOutFood())),
        Of<Sequence>(new HaveFoodToSend(), new DiscardFood()),
        Of<Sequence>(new HaveFoodOrder(), new TryDetermineFoodFacility { takeFoodPoint = Var<SharedVector3>("takeFoodPoint") },
            Move("takeFoodPoint"), new TakeFood())));

    static MoveTowards2D Move(string to) => new MoveTowards2D { targetPosition = Var<SharedVector3>(to), speed = Var<SharedFloat>("MoveSpeed") };

    static T Var<T>(string name) where T : SharedVariable, new() => new T { Name = name };

    static T Of<T>(params Task[] children) where T : ParentTask, new()
    {
        var task = new T();
        task.children.AddRange(children);
        return task;
    }

    static T Screen<T>(string name) where T : MonoBehaviour
    {
        var wnd = Ui(null, name).AddComponent<T>();
        Resources.Register("BuildRes/UI/2DUI/" + name, wnd.gameObject);
        return wnd;
    }

    static GameObject WordTips(string name)
    {
        var tips = Ui(null, name, typeof(ExtendLabel)).AddComponent<WUGUIWordTips>();
        tips.text = tips.GetComponent<ExtendLabel>();
        Set(tips.text, "m_ImgRect", Ui(tips.transform, "Bg", typeof(Image)).transform);
        Set(tips.text, "m_Text", Label(tips.transform, "Text"));
        Set(tips.text, "m_Padding", new RectOffset());
        return tips.gameObject;
    }

    static GameObject Button(Transform parent, string name)
    {
        return Ui(parent, name, typeof(Image), typeof(EventTriggerListener));
    }

    static Text Label(Transform parent, string name)
    {
        return Ui(parent, name, typeof(Text)).GetComponent<Text>();
    }

    static TextMeshPro Label3D(Transform parent, string name)
    {
        return Child(parent, name, typeof(TextMeshPro)).GetComponent<TextMeshPro>();
    }

    static GameObject Ui(Transform parent, string name, params Type[] types)
    {
        return Child(parent, name, [typeof(RectTransform), .. types]);
    }

    static T Place<T>(Transform parent, string name, float x, float z) where T : Component
    {
        return Point(parent, name, x, z).gameObject.AddComponent<T>();
    }

    static Transform Point(Transform parent, string name, float x, float z, float y = 0)
    {
        var point = Child(parent, name).transform;
        point.localPosition = new Vector3(x, y, z);
        return point;
    }

    public static GameObject Child(Transform parent, string name, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    // Sets a serialized field as the inspector would, private [SerializeField] ones included.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
