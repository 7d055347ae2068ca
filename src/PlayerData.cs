/*
 * Holds the whole saved player state: coins, player level and upgrade payments, per-level data
 * keyed by level id, the current level and tutorial progress. Level-specific calls go to the
 * LevelData of currentLevel, which is created on first access. Coin changes broadcast
 * OnCoinChange. DataToBytes and ParseData form the root of the save layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public sealed class PlayerData
{
    public int coins;

    // 玩家等级
    public int lv;

    // 玩家的升级培训费
    public int upgradeCoins;

    // 存储玩家所有关卡数据
    public Dictionary<int, LevelData> levelMap;
    // 玩家所处关卡
    public int currentLevel;
    // 新手引导
    public GuideData guide;

    /// <summary>
    /// Reading this adds an empty LevelData for currentLevel when absent, so even a query can grow
    /// levelMap, and that entry is then saved.
    /// </summary>
    public LevelData currentLevelData
    {
        get
        {
            if (!levelMap.ContainsKey(currentLevel))
            {
                levelMap.Add(currentLevel, new LevelData(){id = currentLevel});
            }
            return levelMap[currentLevel];
        }
    }

    /// <summary>
    /// Starting coins and level come from GameDisplayParams; a failed Load in
    /// DefaultPlayerDataHelper also returns an object built here.
    /// </summary>
    public PlayerData()
    {
        coins = GameDisplayParams.instance.originalCoin;
        currentLevel = GameDisplayParams.instance.defaultLevel;
        levelMap = new Dictionary<int, LevelData>();
        guide = new GuideData();
    }


    public void Gain(int coins)
    {
        this.coins += coins;
        MsgSend.Broadcast(MsgType.OnCoinChange);
    }

    /// <summary>
    /// Deducts only when affordable: with 50 coins, a cost of 60 returns false and broadcasts
    /// nothing.
    /// </summary>
    public bool Cost(int cost)
    {
        if (coins >= cost)
        {
            this.coins -= cost;
            MsgSend.Broadcast(MsgType.OnCoinChange);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsTriggerUnlock(int instanceId)
    {
        // Instance id 0 counts as unlocked without reading or creating level data.
        if (instanceId == 0)
            return true;
        return currentLevelData.IsTriggerUnlock(instanceId);
    }

    public void UnlockTrigger(int instanceId)
    {
        currentLevelData.UnlockTrigger(instanceId);
    }

    /// <summary>
    /// A NextLevel of 0 marks the last level, and on failure nextLevel keeps the current level.
    /// Advancing resets coins to the starting amount but keeps the old level's entry.
    /// </summary>
    public bool NextLevel(out int nextLevel)
    {
        nextLevel = currentLevel;
        if (!RefData.LevelTable.ContainsKey(currentLevel))
        {
            return false;
        }
        RefData.Level levelRef = RefData.LevelTable.LevelsByKey(currentLevel);
        if (levelRef.NextLevel == 0)
        {
            return false;
        }
        
        currentLevel = levelRef.NextLevel;
        nextLevel = currentLevel;
        
        coins = GameDisplayParams.instance.originalCoin;
        MsgSend.Broadcast(MsgType.OnCoinChange);
        
        return true;
    }

    public void UpgradeActor(int instanceId)
    {
        currentLevelData.UpgradeActor(instanceId);
    }

    public void UpgradeFacility(int instanceId)
    {
        currentLevelData.UpgradeFacility(instanceId);
    }

    /// <summary>
    /// The limit comes from the actor table row keyed 1001. lv rises by one without checking
    /// upgradeCoins against the price.
    /// </summary>
    public void Upgrade()
    {
        int maxLv = RefData.ActorTable.ActorsByKey(1001).CostLength;
        if (lv < maxLv)
        {
            lv++;
            upgradeCoins = 0;
        }
        else
        {
            Debug.LogErrorFormat("玩家的等级已经最高无法继续升级");
        }
    }

    /// <summary>
    /// Accepts a payment only while the running total stays within Cost(lv) of that same row.
    /// </summary>
    public void Cost4Upgrade(int cost)
    {
        RefData.Actor actorRef = RefData.ActorTable.ActorsByKey(1001);
        int maxLv = actorRef.CostLength;
        if (lv < maxLv)
        {
            if (upgradeCoins + cost <= actorRef.Cost(lv))
            {
                upgradeCoins += cost;
            }
            else
            {
                Debug.LogErrorFormat("[{0}]+[{1}]>[{2}]", upgradeCoins, cost, actorRef.Cost(lv));
            }
        }
        else
        {
            Debug.LogErrorFormat("玩家的等级已经最高无法继续升级");
        }
    }

    public bool ArrivedMaxLv()
    {
        RefData.Actor actorRef = RefData.ActorTable.ActorsByKey(1001);
        int maxLv = actorRef.CostLength;
        return lv >= maxLv;
    }

    /// <summary>
    /// Order must match DataToBytes: coins, lv, upgradeCoins, level count with key and LevelData
    /// pairs, currentLevel, guide.
    /// </summary>
    public void ParseData(byte[] dataRowBytes, ref int startIndex)
    {
        coins = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        lv = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        upgradeCoins = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        
        // 解析玩家关卡数据
        int levelCount = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        levelMap = new Dictionary<int, LevelData>(levelCount);
        for (int i = 0; i < levelCount; ++i)
        {
            int key = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
            LevelData levelData = new LevelData();
            levelData.ParseData(dataRowBytes, ref startIndex);
            levelMap.Add(key, levelData);
        }
        
        currentLevel = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);

        // 解析引导数据
        guide = new GuideData();
        guide.ParseData(dataRowBytes, ref startIndex);
    }

    public void DataToBytes(BinaryWriter bw)
    {
        bw.Write(coins);
        bw.Write(lv);
        bw.Write(upgradeCoins);
        
        // 关卡数据入池
        bw.Write(levelMap.Count);
        foreach (var kv in levelMap)
        {
            bw.Write(kv.Key);
            kv.Value.DataToBytes(bw);
        }
        
        bw.Write(currentLevel);
        
        guide.DataToBytes(bw);
    }
}
