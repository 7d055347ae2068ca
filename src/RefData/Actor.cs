// RefData row: an actor (1001 player, 2001/2002 customers, 3001 waiter, 3002 porter).
using System.Text.Json.Serialization;

namespace RefData
{
    public class Actor
    {
        [JsonInclude, JsonPropertyName("CapacityAdd")] private int[] m_CapacityAdd = { };
        [JsonInclude, JsonPropertyName("SpeedUp")] private float[] m_SpeedUp = { };
        [JsonInclude, JsonPropertyName("Cost")] private int[] m_Cost = { };

        public int Id { get; init; }
        public string Model { get; init; }
        // 移动速度, 百分之一单位/秒
        public float MoveSpeed { get; init; }
        public int Capacity { get; init; }
        public int CostLength => m_Cost.Length;

        // 第j+1级的附加值 (非累加)
        public int CapacityAdd(int j) => CLRefDataModule.At(m_CapacityAdd, j);
        public float SpeedUp(int j) => CLRefDataModule.At(m_SpeedUp, j);
        // 从j级升到j+1级的花费
        public int Cost(int j) => CLRefDataModule.At(m_Cost, j);
    }
}
