/*
 * Wraps one pooled game item with raw and cooked looks. Fly2Target and Fly2Waste record a target
 * and register the item with GameItemMgr. The manager then calls Update or UpdateFly2Waste every
 * frame, and each moves the item toward a point in the target's local space. A normal flight ends
 * by parenting the item to the target. A waste flight ends by recycling the item through the
 * manager.
 */
using DG.Tweening;
using UnityEngine;

public class GameItem
{
    public int id;
    public GameObject gameObject { get; set; }
    public Transform transform { get; set; }
    private Transform rawTransform { get; set; }
    private Transform cookedTransform { get; set; }
    private bool isShow { get; set; }

    /// <summary>
    /// Non-null while a flight is in progress; Hide and the end of each flight clear it.
    /// </summary>
    private Transform m_Target;
    private Vector3 m_endLocalPosOfTarget;
    private float timer;
    /// <summary>
    /// Every flight lasts a fixed 0.2 s.
    /// </summary>
    private float duration = 0.2f;
    private Tweener joinFoodTweener;

    public bool recycleDirty { get; set; }

    public GameItem(GameObject gameItemGo)
    {
        gameObject = gameItemGo;
        transform = gameItemGo.transform;
        // The children are looked up by name; missing children leave these null.
        rawTransform = transform.Find("Raw");
        cookedTransform = transform.Find("Cooked");
        Reset();
    }

    public void Recycle()
    {
        // The check only logs; Reset and the return to the pool still run.
        if(gameObject == null)
        {
            Debug.LogErrorFormat("[{0}]GameItem的GameObject已被删除", RefData.ItemTable.ItemsByKey(id).NameKey);
        }
        Reset();
        Singleton<GameItemMgr>.instance.Recycle(this);
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }

    public void Show()
    {
        isShow = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        isShow = false;
        m_Target = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 本地坐标
    /// </summary>
    public void Fly2Target(Transform target, Vector3 endLocal)
    {
        if (target == null)
        {
            Debug.LogErrorFormat("不能为null");
            return;
        }
        // Registers for updates only when the item is not already flying. A new target during a
        // flight replaces the old one and restarts the timer.
        if (m_Target == null)
        {
            Singleton<GameItemMgr>.instance.AddItem2Update(this);
        }
        else if (m_Target == target)
        {
            Debug.LogError("不要重复的飞向同一个目标");
        }
        m_Target = target;
        m_endLocalPosOfTarget = endLocal;
        timer = 0f;
    }

    public bool Update()
    {
        timer += Time.deltaTime;
        // The end point is recomputed every frame, so the item follows a moving target.
        Vector3 endPos = m_Target.TransformPoint(m_endLocalPosOfTarget);
        // Lerps from the current position rather than a fixed start, which gives an eased
        // approach. At a 0.05 s frame, t = 0.25 covers a quarter of the remaining gap.
        transform.position = Vector3.Lerp(transform.position, endPos, timer / duration);
        transform.rotation = Quaternion.Lerp(transform.rotation, m_Target.rotation, timer / duration);
        if (timer > duration)
        {
            // SetParent keeps the world position, so the item stays where the flight put it.
            transform.SetParent(m_Target);
            transform.localRotation = Quaternion.identity;
            m_Target = null;
            return true;
        }
        return false;
    }

    public void Fly2Waste(Transform wasteTarget, Vector3 endLocal)
    {
        if (wasteTarget == null)
        {
            Debug.LogErrorFormat("不能为null");
            return;
        }
        // Registers with the manager's waste list unless it is already flying to this same
        // container.
        if (m_Target != wasteTarget)
        {
            Singleton<GameItemMgr>.instance.AddItem2UpdateWaste(this);
        }
        else if (m_Target == wasteTarget)
        {
            Debug.LogError("不要重复的飞向同一个目标");
        }
        m_Target = wasteTarget;
        m_endLocalPosOfTarget = endLocal;
        timer = 0f;
    }

    public bool UpdateFly2Waste()
    {
        timer += Time.deltaTime;
        Vector3 endPos = m_Target.TransformPoint(m_endLocalPosOfTarget);
        transform.position = Vector3.Lerp(transform.position, endPos, timer / duration);
        transform.rotation = Quaternion.Lerp(transform.rotation, m_Target.rotation, timer / duration);
        if (timer > duration)
        {
            transform.localRotation = Quaternion.identity;
            m_Target = null;
            // Recycle hands the item back to the manager's pool; returning true tells the caller
            // to drop it.
            Recycle();
            return true;
        }
        return false;
    }

    public void Cooked()
    {
        //煮熟/炸熟，食物属性表现为外表
        UGUICommon.setGameObjEnable(rawTransform, false);
        UGUICommon.setGameObjEnable(cookedTransform, true);
    }

    private void Reset()
    {
        UGUICommon.setGameObjEnable(rawTransform, true);
        UGUICommon.setGameObjEnable(cookedTransform, false);
    }

    public void PlayPop()
    {
        // The tweener is built once per item and then reused by rewinding and replaying it.
        if(joinFoodTweener==null)
        {
            joinFoodTweener = GameDisplayParams.instance.SetupItemScaleTweener(transform);
        }
        joinFoodTweener.Rewind();
        joinFoodTweener.Play();
    }
}
