/*
 * Spends a total coin amount from the player in growing chunks, one chunk per 0.1 seconds of
 * Update time. Each chunk is reported through onCostOne, and the finish through onCompleted. Setup
 * must be called before Update, since it resets progress and sets the chunk size to 1. Spending
 * pauses while the player has no coins and resumes on a later Update, so rest tells how much is
 * still owed.
 */
using System;
using UnityEngine;

/// <summary>
/// 简单的分次花费的逻辑
/// </summary>
public class SimpleCostLogic
{
    private float m_Timer;
    private float m_FillInterval = 0.1f;
    private int m_NeedCoins;
    private int m_CurrentFillCoins;
    private int m_UnitCost;
    /// <summary>
    /// 每次花费时触发 参数是花费的数量
    /// </summary>
    public Action<int> onCostOne;
    /// <summary>
    /// 花费完成时触发
    /// </summary>
    public Action onCompleted;
    
    public void Setup( int needCoins)
    {
        m_NeedCoins = needCoins;
        m_CurrentFillCoins = 0;
        m_UnitCost = 1;
        m_Timer = 0;
    }

    public void Update()
    {
        int restNeedFill = m_NeedCoins - m_CurrentFillCoins;
        // Nothing owed: returns before the timer advances, so finished logic, or logic never set
        // up, does no work.
        if (restNeedFill == 0)
        {
            return;
        }
        
        m_Timer += Time.deltaTime;
        // A long frame can spend several chunks in one call; a 0.25 s frame spends two and keeps
        // 0.05 s.
        while (m_Timer > m_FillInterval)
        {
            m_Timer -= m_FillInterval;

            if (Singleton<PlayerDataManager>.instance.PlayerData.coins == 0)
            {
                break;
            }
            
            // 实际剩余
            restNeedFill = m_NeedCoins - m_CurrentFillCoins;
            if(restNeedFill==0)
            {
                break;
            }
            
            if (restNeedFill<0)
            {
                    Debug.LogError("restNeedFill < 0");
                    return;
            }
                
            //尝试花费的单位数量
            m_UnitCost = Mathf.Min(restNeedFill,m_UnitCost);
            //实际花费的单位数量
            m_UnitCost = Mathf.Min(Singleton<PlayerDataManager>.instance.PlayerData.coins,m_UnitCost);
            if (Singleton<PlayerDataManager>.instance.PlayerData.Cost(m_UnitCost))
            {
                m_CurrentFillCoins += m_UnitCost;
                    
                onCostOne?.Invoke(m_UnitCost);
                //下一次的花费数量提升
                m_UnitCost += Mathf.Max(1,m_NeedCoins / 100);

                if (m_CurrentFillCoins == m_NeedCoins)
                {
                    onCompleted?.Invoke();
                    return;
                }

                if (m_CurrentFillCoins > m_NeedCoins)
                {
                    Debug.LogErrorFormat("m_CurrentFillCoins[{0}] > m_NeedCoins[{1}]", m_CurrentFillCoins, m_NeedCoins);
                }
            }
            else
            {
                break;
            }
        }
    }

    public int rest => m_NeedCoins - m_CurrentFillCoins;
}
