/*
 * Converts raw materials into products one at a time with a small state machine, moving each item
 * visibly from start to end. The player drops raw materials at one trigger and picks up products
 * at another, and a drop into an idle factory starts the cycle. Update advances m_ProductTimer
 * every frame and steps through the states, while TryTakeOutFood exposes the product pile to other
 * code. Unlike the other facilities, it does not derive from Facility, keeps its own serialized
 * instance id, and its Enable does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodFactory : MonoBehaviour, IFoodFacility
{
    /// <summary>
    /// -1 is idle, 1 waits for raw material and product room, 2 carries the raw item, and 3 carries
    /// the finished product.
    /// </summary>
    [SerializeField][Label] private int currentState = -1;//状态机

    public float triggerInterval = 0.3f;
    public float triggerProductInterval = 0.3f;
    public float productInterval = 1f;
    public int rawMatUpperLimit = 8;
    private float m_TriggerTimer;
    private float m_TriggerProductTimer;
    private float m_ProductTimer;

    public int rawMatCurrent;

    public List<GameItem> items;

    public int genProductId;

    public ColliderTriggerListener rawMatListener;
    public ColliderTriggerListener productsListener;

    public GameItemPile rawMatPile;
    public GameItemPile productPile;

    public Transform start;
    public Transform end;
    public GameItem target;

    [SerializeField] private int m_InstanceId;
    [SerializeField] private int[] m_FoodsOfProducible;

    #region interface IFoodFacility
    public int buildInstanceId => m_InstanceId;

    public int genFoodId => genProductId;

    public int[] foodsOfProducible => m_FoodsOfProducible;

    public int productedFoodCount => productPile.currentNum;
    #endregion interface IFoodFacility

    public void Initialize()
    {
        rawMatListener.onTriggerStay = OnRawMaterialTriggerStay;
        productsListener.onTriggerStay = OnProductsTriggerStay;

        rawMatPile.Initialize();
        productPile.Initialize();
    }

    public void Enable()
    {
    }

    void OnRawMaterialTriggerStay(Collider other) // 会在碰撞时被自动调用
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }

        m_TriggerTimer += Time.deltaTime;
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

            if (player.PutDown(RefData.GeneralTable.Instance.FoodRawMat, out GameItem item))
            {
                rawMatPile.Join(item);
                // Dropping material into an idle factory starts a cycle with the timer at zero; a
                // cycle already running is not disturbed.
                if (currentState == -1)
                {
                    currentState = 1;
                    m_ProductTimer = 0;
                }
            }
        }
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

            if (player.AlreadyFull())
            {
                return;
            }

            if (productPile.TakeOut(out GameItem item))
            {
                player.Pick(item);
            }
        }
    }

    void Update()
    {
        // F1 spawns an item with id 3 straight into the raw pile and starts the cycle the same way
        // a player drop does.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            if (currentState == -1)
            {
                currentState = 1;
                m_ProductTimer = 0;
            }
            GameItem item = GameItemMgr.instance.GenItem(3);
            item.Show();
            rawMatPile.Join(item);
        }

        // The raw item is swapped for the product halfway through productInterval.
        float pickTime = productInterval * 0.5f;
        // The timer runs in every state and is reset to zero only when the idle state is left.
        m_ProductTimer += Time.deltaTime;
        switch (currentState)
        {
            case -1:
                break;
            case 1:
                if (rawMatPile.currentNum > 0 && !productPile.ArriveLimit())
                {
                    rawMatPile.TakeOut(out GameItem item);
                    currentState = 2;
                    target = item;
                }
                break;
            case 2:
                // Vector3.Lerp clamps its factor to 0..1. With productInterval 1, the raw item is
                // halfway along at 0.5 s, where it is recycled and replaced by the product; the
                // product reaches end at 1 s.
                target.transform.position = Vector3.Lerp(start.position, end.position, m_ProductTimer / productInterval);
                if (m_ProductTimer > pickTime)
                {
                    currentState = 3;
                    GameItemMgr.instance.Recycle(target);
                    target = Product();
                }
                break;
            case 3:
                target.transform.position = Vector3.Lerp(start.position, end.position, m_ProductTimer / productInterval);
                if (m_ProductTimer > productInterval)
                {
                    currentState = 1;
                    // Subtracting rather than resetting keeps the overshoot for the next item.
                    // When raw material runs out, the factory returns to idle.
                    m_ProductTimer -= productInterval;
                    productPile.Join(target);
                    if (rawMatPile.currentNum < 1)
                    {
                        currentState = -1;
                    }
                }
                break;
            default:
                break;
        }
    }

    GameItem Product()
    {
        GameItem target = GameItemMgr.instance.GenItem(genProductId);
        target.Show();
        return target;
    }

    /// <summary>
    /// Products are always taken from the factory's own position.
    /// </summary>
    public Vector3 GetTakeFoodPoint()
    {
        return transform.position;
    }

    public bool TryTakeOutFood(out GameItem item) => productPile.TakeOut(out item);

    public bool IsValid() => isActiveAndEnabled;
}
