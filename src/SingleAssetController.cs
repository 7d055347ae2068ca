using System;
using UnityEngine;

/// <summary>
/// 单例资源控制器
/// 单例资源指的是储存在系统资源中的带名字的资源 重复读取返回同一个
/// 与匿名资源相对应
/// 匿名资源应该用DataController 返回新的资源实例
/// </summary>
/// <typeparam name="T"> Unity原生类型 显然只能为UnityEngine.Object </typeparam>
public abstract class SingleAssetController<T> where T : UnityEngine.Object
{
    private bool _m_bInited;
    private Action _m_dSucDelegate;
    private Action _m_dFailDelegate;
    /// <summary>
    /// 这是缓存的资源
    /// 类的每个子类这三个变量各自拥有独立的存储空间
    /// </summary>
    private T _m_tObj;
    /// <summary>
    /// 强制规定子类声明资源路径
    /// </summary>
    protected abstract string _resPath{ get; }

    protected SingleAssetController()
    {
        _m_bInited = false;
        _m_dSucDelegate = null;
        _m_dFailDelegate = null;
        _m_tObj = default(T);
    }

    /// <summary>
    /// 单例数值屏蔽其他初始化手段 只允许init(Action,Action)
    /// </summary>
    public T obj
    {
        get { return _m_tObj; }
    }

    /// <summary>
    /// 读取对应资源
    /// </summary>
    /// <param name="_sucDelegate">读取成功回调</param>
    /// <param name="_failDelegate">读取失败回调</param>
    public void init(Action _sucDelegate, Action _failDelegate)
    {
        //注意 首先这是一个单例资源类 只要已经读取出来就不会再读取了 这样就简化了资源使用流程
        if (_m_bInited)
        {
            _onSuc();
            return;
        }

        _m_bInited = true;
        _m_dSucDelegate = _sucDelegate;
        _m_dFailDelegate = _failDelegate;
        _m_tObj = ResourcesMgr.Load<T>(_resPath);
        //未检测到资源反馈错误 这是必需的
        if (_m_tObj != null)
        {
            _onSuc();
        }
        else
        {
            _onFail();
        }
    }

    protected void _onSuc()
    {
        if (_m_dSucDelegate != null)
            _m_dSucDelegate();
    }

    protected void _onFail()
    {
        if (_m_dFailDelegate != null)
            _m_dFailDelegate();
    }

    /// <summary>
    /// 可能为了指定加载模式释放已加载资源
    /// </summary>
    protected void _discardAsset()
    {
        _m_tObj = default(T);
    }

    protected bool _inited
    {
        get { return _m_bInited; }
    }
}
