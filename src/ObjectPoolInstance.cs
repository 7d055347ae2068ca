/*
 * Gives each type T one shared object pool behind static Get and Release calls, plus a static
 * place to store the callbacks for taking out and giving back instances.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Static generic class, so every distinct T gets its own callback fields and its own pool
/// instance.
/// </summary>
internal static class ObjectPoolInstance<T> where T : new()
{
    //关联一个t实例是否激活的方法
    private static UnityAction<T> m_GetAction;
    
    //关联一个t实例去激活的方法
    private static UnityAction<T> m_ReleaseAction;

    //设置取出和归还对象时的回调
    public static void SetAction(UnityAction<T> _getAction, UnityAction<T> _releaseAction)
    {
        m_GetAction = _getAction;
        m_ReleaseAction = _releaseAction;
    }
    
    //声明一个对象池
    private static ObjectPool<T> m_ObjectPool = new ObjectPool<T>(t => m_GetAction?.Invoke(t), t => m_ReleaseAction?.Invoke(t));

    //暴露一个从对象池取一个对象的方法
    public static T Get()
    {
        return m_ObjectPool.Get();
    }
    
    //暴露一个把对象还给对象池的方法
    public static void Release(T _t)
    {
        m_ObjectPool.Release(_t);
    }
}
