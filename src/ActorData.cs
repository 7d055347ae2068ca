/*
 * Holds one actor's saved state: its instance id, table id, level and the coins paid so far toward
 * the next level. ParseData reads the four ints in the same order DataToBytes writes them, so any
 * change to one must be matched in the other.
 */
using System.IO;
using UnityEngine;

public class ActorData {
    public int instanceId;// 实例化对象id
    public int id;// 角色id
    public int lv;// 角色等级
    public int upgradeCoins;// 升级消耗

    public ActorData() {
        lv = 0;
        upgradeCoins = 0;
    }
    /// <summary>
    /// Adds a payment toward the cost of the current level, taken from the actor table at index lv.
    /// Payments are accepted only while lv is below the table's cost count and the running total
    /// stays within that cost. Any other payment is only logged as an error and changes nothing.
    /// </summary>
    public void Cost4Upgrade(int cost){
        RefData.Actor actorRef = RefData.ActorTable.ActorsByKey(id);
        int maxLv = actorRef.CostLength;
        if (lv < maxLv)
        {
            if ((upgradeCoins + cost) <= actorRef.Cost(lv))
            {
                upgradeCoins += cost;
            }else{
                Debug.LogErrorFormat("[{0}]+[{1}]>[{2}]", upgradeCoins, cost, actorRef.Cost(lv));
            }
        }
        else
        {
            Debug.LogErrorFormat("角色[{0}]的等级已经最高无法继续升级", instanceId);
        }
    }

    public void ParseData(byte[] dataRowBytes, ref int startIndex) {
        this.instanceId = dataRowBytes.ReadInt32Normal(ref startIndex);
        this.id = dataRowBytes.ReadInt32Normal(ref startIndex);
        this.lv = dataRowBytes.ReadInt32Normal(ref startIndex);
        this.upgradeCoins = dataRowBytes.ReadInt32Normal(ref startIndex);
    }

    public void DataToBytes(BinaryWriter bw) {
        bw.Write(instanceId);
        bw.Write(id);
        bw.Write(lv);
        bw.Write(upgradeCoins);
    }
}
