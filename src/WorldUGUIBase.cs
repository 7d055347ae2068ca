/*
 * Base for world-following UI. Each OnLateUpdate projects the target's position through the world
 * and UI cameras and adds offset. With autoRecycle set, the item recycles itself after
 * recycleDelay seconds. Show and Hide run the subclass hook before toggling the object, and
 * Recycle does nothing unless a subclass routes it to its manager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自定义世界坐标udl, 它只会更新udl坐标。它的显隐等由外部控制
/// </summary>
public abstract class WorldUGUIBase : MonoBehaviour
{
    /// <summary>
    /// 偏移值
    /// </summary>
    public Vector3 offset;
    /// <summary>
    /// 追踪目标
    /// </summary>
    public Transform target;
    /// <summary>
    /// 是否自动回收
    /// </summary>
    public bool autoRecycle;
    public float recycleDelay=1;

    private float recycleTimer;

    /// <summary>
    /// 设置跟踪目标
    /// </summary>
    /// <param name="target"></param>
    public void SetupTarget(Transform target)
    {
        this.target = target;
    }

    public void OnLateUpdate()
    {
        Vector3 pos;
        // The target must be set first; a null or destroyed target throws here.
        GameUtils.ScreenPointToWorldPointInRectangle(target.position, worldCamera, uiCamera, out pos);
        transform.position = pos + offset;

        if(autoRecycle)
        {
            recycleTimer += Time.deltaTime;
            if(recycleTimer > recycleDelay)
            {
                // Cleared before Recycle so a reused instance starts from 0; with a delay of 1, it
                // recycles on the first frame past 1 s.
                recycleTimer = 0;
                Recycle();
            }
        }
    }

    public virtual Camera worldCamera
    {
        get
        {
            return Framework.instance.mainCamera;
        }
    }

    public virtual Camera uiCamera
    {
        get
        {
            return Framework.instance.uiCamera;
        }
    }


    public virtual void Init()
    {
        OnInit();
    }

    public virtual void Show()
    {
        recycleTimer = 0;
        OnShow();
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        OnHide();
        gameObject.SetActive(false);
    }

    public virtual void Recycle()
    {
    }

    public virtual void OnRecycle()
    {
    }

    protected abstract void OnInit();
    protected abstract void OnShow();
    protected abstract void OnHide();
}
