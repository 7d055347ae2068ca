/*
 * Runs a grill with three piles in sequence. Raw materials, dropped by the player at one trigger
 * or added through Fill, go to rawMatPile. Update moves them one at a time onto bbqPile as fresh
 * product items, and after each productInterval one grilled item is cooked and moved to
 * productPile. From there the player picks it up at a second trigger, or TryTakeOutFood hands it
 * out. Each stage runs on its own accumulating timer, and a scale tween plays after player drops,
 * after each put-on and after each finished item. LoadInfo sets the raw and product limits to one
 * shared capacity and sets the grilling interval per level; level exit clears all three piles.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BBQ : Facility, IFillRawMatFoodFacility, IUpgrade
{
    [Header("堆放单个原材料所需时间")]
    public float triggerInterval = 0.3f;
    [Header("拿取单个烤熟的食物所需时间")]
    public float triggerProductInterval = 0.3f;
    [Header("烧烤单个食物所需时间")]
    public float productInterval = 1f;
    [Header("单个原材料送上烤架所需时间")]
    public float m_PutOnInterval = 1f;
    [Header("原材料上限")]
    public int rawMatUpperLimit = 8;

    /// <summary>
    /// Each timer accumulates frame time for one stage and is reduced by whole intervals, so
    /// leftover time carries into the next frame.
    /// </summary>
    private float m_TriggerTimer;
    private float m_TriggerProductTimer;
    private float m_ProductTimer;
    private float m_PutOnBBQTimer;

    [Header("产出的食物id")]
    public int genProductId;
    [Header("产出的食物图标")]
    public SpriteRenderer sr;
    [Header("烧烤过程中的烟雾特效")]
    public GameObject smokeSfx;

    public ColliderTriggerListener rawMatListener;
    public ColliderTriggerListener productsListener;

    public GameItemPile rawMatPile;
    public GameItemPile productPile;
    public GameItemPile bbqPile;
    [SerializeField] private Transform m_RawTweenRoot;
    [SerializeField] private Transform m_BbqTweenRoot;
    [SerializeField] private Transform m_ProductTweenRoot;
    Tweener m_RawTweener;
    Tweener m_BbqTweener;
    Tweener m_ProductTweener;

    [SerializeField] private Transform m_TakeFoodPoint;
    [SerializeField] private Transform m_FillRawMatPoint;

    [SerializeField] private ActorBBqBoy bbqBoy;

    public System.Action onTakeIn;
    public System.Action onTakeOut;

    [SerializeField] private int[] m_FoodsOfProducible;

    #region interface IFillRawMatFoodFacility
    public int buildInstanceId => instanceId;

    public int genFoodId => genProductId;

    public int[] foodsOfProducible => m_FoodsOfProducible;

    public int productedFoodCount => productPile.currentNum;

    /// <summary> 需补充 </summary>
    public int needFillCount => rawMatPile.limit - rawMatPile.currentNum;
    #endregion interface IFillRawMatFoodFacility

    public void Initialize()
    {
        // Initialize hooks both trigger listeners and prepares the piles, so it must run before
        // Update touches them.
        rawMatListener.onTriggerStay = OnRawMaterialTriggerStay;
        productsListener.onTriggerStay = OnProductsTriggerStay;

        rawMatPile.Initialize();
        productPile.Initialize();
        bbqPile.Initialize();

        MsgSend.RegisterMsg(MsgType.OnLevelExit, OnLevelExit);
    }

    private void OnLevelExit()
    {
        bbqPile.Clear();
        productPile.Clear();
        rawMatPile.Clear();
    }

    private void OnDestroy()
    {
        MsgSend.UnregisterMsg(MsgType.OnLevelExit, OnLevelExit);
    }

    public void Enable()
    {
        FacilityData facilityData = Singleton<PlayerDataManager>.instance.PlayerData.currentLevelData.GetFacilityData(instanceId);
        LoadInfo(facilityData.lv);
        SpriteMgr.GetSprite(genFoodId, sr);
    }

    void OnRawMaterialTriggerStay(Collider other) // 会在碰撞时被自动调用
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }

        m_TriggerTimer += Time.deltaTime;
        // Each full triggerInterval the player stays moves at most one raw material. The loop
        // returns as soon as the player has none left, while a full raw pile just lets the
        // remaining intervals pass.
        while (m_TriggerTimer > triggerInterval)
        {
            m_TriggerTimer -= triggerInterval;
            var player = GameGlobal.instance.player;
            if (!player)
            {
                return;
            }

            if (!player.HaveRawMat())
            {
                return;
            }

            if (!rawMatPile.ArriveLimit())
            {
                // PutDown is asked for the FoodRawMat id from the general table, so only that kind
                // of item is accepted here.
                if (player.PutDown(RefData.GeneralTable.Instance.FoodRawMat, out GameItem item))
                {
                    rawMatPile.Join(item);
                    onTakeIn?.Invoke();
                    PlayRawTween();
                }
            }
        }
    }

    private void PlayRawTween()
    {
        // The tweener is built once and kept. Rewind then Play restarts it from the beginning on
        // every call, even if it is still playing.
        if (m_RawTweener == null) { m_RawTweener = GameDisplayParams.instance.SetupItemScaleTweener(m_RawTweenRoot); }
        m_RawTweener?.Rewind();
        m_RawTweener?.Play();
    }

    void OnProductsTriggerStay(Collider other) // 会在碰撞时被自动调用
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }

        m_TriggerProductTimer += Time.deltaTime;
        while (m_TriggerProductTimer > triggerProductInterval)
        {
            m_TriggerProductTimer -= triggerProductInterval;
            var player = GameGlobal.instance.player;
            if (!player)
            {
                return;
            }

            // Unlike the raw side, a full player ends the loop for this frame.
            if (player.AlreadyFull())
            {
                return;
            }

            if (productPile.TakeOut(out GameItem item))
            {
                player.Pick(item);
                onTakeOut?.Invoke();
            }
        }
    }

    void Update()
    {
        GameItem gameItem = null;
        if (rawMatPile.currentNum > 0)
        {
            // Items on the grill and finished items together must stay below the product limit, so
            // the grill never holds more than the product pile could take later; with limit 8,
            // having 3 on the grill and 5 finished stops new put-ons.
            if (bbqPile.currentNum + productPile.currentNum < productPile.limit)
            {
                m_PutOnBBQTimer += Time.deltaTime;
                while (m_PutOnBBQTimer > m_PutOnInterval)
                {
                    m_PutOnBBQTimer -= m_PutOnInterval;
                    if (!bbqPile.ArriveLimit())
                    {
                        if (rawMatPile.TakeOut(out gameItem))
                        {
                            // After the take, a count of limit - 1 means the pile was full just
                            // before, so the broadcast fires when a full raw pile gives up an
                            // item.
                            if (rawMatPile.currentNum == rawMatPile.limit - 1)
                            {
                                MsgSend.Broadcast(MsgType.OnTakeOneFromFullPile, gameItem.id);
                            }
                            // The raw item is recycled and replaced by a new product item placed
                            // where it stood; that new item is what gets grilled.
                            Vector3 originPos = gameItem.transform.position;
                            gameItem.Recycle();
                            GameItem product = Product();
                            product.transform.position = originPos;
                            bbqPile.Join(product);
                            PlayBBQTween();
                        }
                    }
                }
            }
        }
        else
        {
            // Resetting here means that, once raw material runs out, the next material waits a
            // full m_PutOnInterval before going onto the grill.
            m_PutOnBBQTimer = 0;
        }

        if (bbqPile.currentNum > 0)
        {
            m_ProductTimer += Time.deltaTime;
            // Grilling is serial: one item leaves the grill per productInterval, however many are
            // on it.
            while (m_ProductTimer > productInterval)
            {
                m_ProductTimer -= productInterval;
                if (bbqPile.TakeOut(out gameItem))
                {
                    if (!productPile.ArriveLimit())
                    {
                        gameItem.Cooked();
                        gameItem.PlayPop();
                        productPile.Join(gameItem);
                        PlayProductTween();
                    }
                }
            }
        }

        // The smoke effect and bbqBoy's animation follow only whether anything is on the grill.
        UGUICommon.setGameObjEnable(smokeSfx, bbqPile.currentNum > 0);

        if (bbqBoy != null)
        {
            bbqBoy.StartBBQ(bbqPile.currentNum>0);
        }
    }

    private void PlayProductTween()
    {
        if (m_ProductTweener == null) { m_ProductTweener = GameDisplayParams.instance.SetupItemScaleTweener(m_ProductTweenRoot); }
        m_ProductTweener?.Rewind();
        m_ProductTweener?.Play();
    }

    private void PlayBBQTween()
    {
        if (m_BbqTweener == null) { m_BbqTweener = GameDisplayParams.instance.SetupItemScaleTweener(m_BbqTweenRoot); }
        m_BbqTweener?.Rewind();
        m_BbqTweener?.Play();
    }

    GameItem Product()
    {
        GameItem target = GameItemMgr.instance.GenItem(genProductId);
        target.Show();
        return target;
    }

    public Vector3 GetTakeFoodPoint()
    {
        // Falls back to the grill's own position when no point is assigned; GetFillRawMatPoint
        // does the same.
        if (!m_TakeFoodPoint)
        {
            return transform.position;
        }
        return m_TakeFoodPoint.position;
    }

    public bool TryTakeOutFood(out GameItem item) => productPile.TakeOut(out item);

    public Vector3 GetFillRawMatPoint()
    {
        if (!m_FillRawMatPoint)
        {
            return transform.position;
        }
        return m_FillRawMatPoint.position;
    }

    /// <summary>
    /// Fill joins the item without checking the raw limit; needFillCount reports how much room is
    /// left.
    /// </summary>
    public void Fill(GameItem item)
    {
        rawMatPile.Join(item);
    }

    #region interface IFacility
    public bool IsValid() => isActiveAndEnabled;

    public void ApplyUpgrade(int level)
    {
        LoadInfo(level);
        Dictionary<string, object> param = DictionaryPool<string, object>.Get();
        param.Add("buffid", instanceId);
        param.Add("buffname", "BBQ");
        param.Add("levelup", level);
        ThirdPartSdkMgr.EReport("ohayoo_game_bufflevelup", param);
        DictionaryPool<string, object>.Release(param);
        // All three tweens play as visual feedback for the upgrade.
        PlayRawTween();
        PlayBBQTween();
        PlayProductTween();
    }

    void LoadInfo(int level)
    {
        if (RefData.BuildingTable.ContainsKey(buildId))
        {
            int levelIndex = level - 1;
            RefData.Building buildData = RefData.BuildingTable.BuildingsByKey(buildId);
            int cap = buildData.Capacity + (level == 0 ? 0 : buildData.CapacityAdd(levelIndex));
            // The raw and product piles share one capacity, and bbqPile's limit is not changed
            // here. productInterval is the grilling time per item, not the put-on interval.
            rawMatPile.limit = cap;
            productPile.limit = cap;
            productInterval = buildData.MoveSpeed - (level == 0 ? 0 : buildData.SpeedUp(levelIndex));
            productInterval /= 1000f;
        }
        else
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据", buildId);
        }
    }
    #endregion interface IFacility
}
