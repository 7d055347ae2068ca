/*
 * Gives each type T one lazily created shared instance, built through its parameterless
 * constructor via Activator the first time instance is read and then reused.
 */
using System;
using UnityEngine;

/// <summary>
/// 单例模式
/// * 非继承MonoBehaivour类和组件
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T:new(){
    #region 引用
    /// <summary>
    /// There is one field per closed type Singleton&lt;T&gt;, so each T keeps its own separate
    /// instance.
    /// </summary>
    private static T _g_instance;
    //构造函数，防止单例对象被实例化
	protected Singleton(){}
    #endregion

    #region 属性
    /// <summary>
    /// 单例对象实例，调用其方法，
    /// eg.Instance.Load(),  Instance.Play()
    /// </summary>
    public static T instance
    {
        get
        {
            if (Singleton < T>._g_instance == null)
            {
                Singleton < T>._g_instance = Activator.CreateInstance<T>() ;
            }
            return Singleton < T>._g_instance;
        }
    }
    #endregion
}
