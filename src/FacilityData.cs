/*
 * Holds one placed building's identity, level and coins paid toward its next level, checks
 * payments against the building table's price per level, and writes or reads its four integers.
 */
using System.IO;
using UnityEngine;

public class FacilityData
{
    // 标识
    public int instanceId;
    public int id;

    // 数据
    public int lv;
    public int upgradeCoins;

    public FacilityData()
    {
        lv = 0;
        upgradeCoins = 0;
    }

    /// <summary>
    /// Accepts a payment only while the total stays within Cost(lv): with a price of 100 and 80
    /// already paid, a cost of 30 gives 110 and is rejected with a log. Levels run from 0 to
    /// CostLength.
    /// </summary>
    public void Cost4Upgrade(int cost)
    {
        RefData.Building facilityRef = RefData.BuildingTable.BuildingsByKey(id);
        int maxLv = facilityRef.CostLength;
        if (lv < maxLv)
        {
            if (upgradeCoins + cost <= facilityRef.Cost(lv))
            {
                upgradeCoins += cost;
            }
            else
            {
                Debug.LogErrorFormat("[{0}]+[{1}]>[{2}]", upgradeCoins, cost, facilityRef.Cost(lv));
            }
        }
        else
        {
            Debug.LogErrorFormat("角色[{0}]的等级已经最高无法继续升级" , instanceId);
        }
    }

    /// <summary>
    /// Reads the same four integers in the same order DataToBytes writes them, so the two must
    /// change together.
    /// </summary>
    public void ParseData(byte[] dataRowBytes, ref int startIndex)
    {
        instanceId = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        id = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        lv = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
        upgradeCoins = PlayerDataReaderExtension.ReadInt32Normal(dataRowBytes, ref startIndex);
    }

    public void DataToBytes(BinaryWriter bw)
    {
        bw.Write(instanceId);
        bw.Write(id);
        bw.Write(lv);
        bw.Write(upgradeCoins);
    }
}
