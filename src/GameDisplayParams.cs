/*
 * A ScriptableObject asset holding display and tween tuning values, loaded lazily from Resources
 * on first use of instance. Its two tweener helpers build paused scale tweens that are not
 * auto-killed, so a caller can replay them. The nested serializable classes group settings for
 * resource costs, unlock triggers and coin physics.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class GameDisplayParams : ScriptableObject
{
    /// <summary>
    /// 最初创建的金币数量(NPC可运送的金币数量)
    /// </summary>
    public int originalCoin = 20;
    /// <summary>
    /// 所有建筑的默认等级
    /// </summary>
    public int defaultLevel = 1;
    //用于计算东西最终摆放的高度,也就是东西堆叠的高度=itemHeight*个数
    public float itemHeight = 1;
    //缩放大小
    public float targetScale = 1.2f;
    //金币出入缓动曲线
    public AnimationCurve pickCurve;
    //拾取物体时的tween特效持续时间s
    public float pickTweenDuration = 0.2f;
    //金币物理物爆炸的参数
    public CoinPhysicsParameter coinPhysics;

    public UnlockTriggerParams unlockTriggerParams;

    [Header("资源消费表现参数")]
    public ResCostDisplayParams resCostParams;

    private static GameDisplayParams m_Instance;
    public static GameDisplayParams instance
    {
        get
        {
            // Unity's overloaded null check is used here. If the asset is missing, the error is
            // logged and null is returned, and loading is retried on the next access.
            if (m_Instance == null)
            {
                m_Instance = Resources.Load<GameDisplayParams>("BuildRes/Configs/GameDisplayParams");
                if (!m_Instance)
                {
                    Debug.LogError("Assets/Resources/BuildRes/Configs/GameDisplayParams.asset 不存在");
                }
            }
            return m_Instance;
        }
    }

    public Tweener SetupItemScaleTweener(Transform transform)
    {
        // A null transform yields null, so callers must check before playing.
        if (transform == null)
        {
            return null;
        }
        var tweener = transform.DOScale(Vector3.one * targetScale, pickTweenDuration);
        tweener.SetEase(pickCurve);
        // The tween is paused and kept alive after it completes, so the caller can restart it
        // instead of making a new one.
        tweener.Pause();
        tweener.SetAutoKill(false);
        return tweener;
    }

    [System.Serializable]
    public struct MinMaxValue
    {
        /// <summary>
        /// Both bounds are plain floats, and nothing here checks that min is below max.
        /// </summary>
        public float min;
        public float max;
    }

    [System.Serializable]
    public class ResCostDisplayParams
    {
        public AnimationCurve yCurve;
        public float interval = 0.1f;
        public float costDuration = 0.3f;
        public MinMaxValue randomRotateRange = new MinMaxValue
        {
            min = -10,
            max = 10
        };
        public float xRotateSpeed = 360;
    }

    [System.Serializable]
    public class UnlockTriggerParams
    {
        public AnimationCurve tweenCurve;
        public float targetScale = 1.5f;
        public float tweenDuration = 0.2f;
    }

    public Tweener SetupUnlockTriggerScaleTweener(Transform transform)
    {
        if (transform == null)
        {
            return null;
        }
        // It scales to the unlock trigger's own size and duration, not the item pickup values
        // above.
        Tweener tweener = transform.DOScale(Vector3.one * unlockTriggerParams.targetScale,
            unlockTriggerParams.tweenDuration);
        tweener.SetEase(unlockTriggerParams.tweenCurve);
        tweener.Pause();
        tweener.SetAutoKill(false);
        return tweener;
    }

    [Serializable]
    public class CoinPhysicsParameter
    {
        /// <summary>
        /// 受力
        /// </summary>
        public float force = 5;
        /// <summary>
        /// 向上受力
        /// </summary>
        public float upForce = 5;
        /// <summary>
        /// 发射爆炸的持续时间
        /// </summary>
        public float explosionDuration = 1;
        /// <summary>
        /// 飞舞的速度，也是发射爆炸的速度
        /// </summary>
        public float flySpeed = 5;
        /// <summary>
        /// 一次动画金币数量的比例因子
        /// 数量越低,数量越多,越密集
        /// </summary>
        public float space = 0.3f;
    }
}
