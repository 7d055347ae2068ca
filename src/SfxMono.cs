/*
 * Effect instance that can have a lifetime. Play resets its timer, UpdateLife adds frame time, and
 * canRecycle turns true once the timer passes the lifetime, but only for effects marked as having
 * one. RecycleSelf hands the effect back to SfxMgr.
 */
using UnityEngine;

/// <summary>
/// 特效
/// </summary>
public class SfxMono : MonoBehaviour
{
    /// <summary>特效Id</summary>
    public int sfxId { get; set; }

    /// <summary>是否有寿命时间，true表示该特效到不播放时，会马上被回收</summary>
    [SerializeField][Header("是否有寿命")]
    private bool m_HaveLife;
    /// <summary>特效寿命时间</summary>
    [SerializeField][Header("有寿命的前提下,寿命时长")]
    private float m_LifeTime;

    public bool haveLife => m_HaveLife;

    /// <summary>更新计时器</summary>
    private float m_Timer = 0.0f;
    /// <summary>判定该特效是否可以被回收</summary>
    public bool canRecycle => m_HaveLife && (m_Timer > m_LifeTime);

    /// <summary>特效开始播放</summary>
    public void Play()
    {
        m_Timer = 0.0f;
    }

    /// <summary>更新特效的寿命</summary>
    public void UpdateLife()
    {
        // Advances only when called: with a lifetime of 2, canRecycle turns true after more than 2
        // s of calls.
        m_Timer += Time.deltaTime;
    }

    /// <summary>回收自己</summary>
    public void RecycleSelf()
    {
        Singleton<SfxMgr>.instance.Recycle(this);
    }
}
