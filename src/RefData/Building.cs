// RefData row: a building (101 cart, 201 BBQ, 301 juice machine).
using System.Text.Json.Serialization;

namespace RefData
{
    public class Building
    {
        [JsonInclude, JsonPropertyName("CapacityAdd")] private int[] m_CapacityAdd = { };
        [JsonInclude, JsonPropertyName("CapacityAdd2")] private int[] m_CapacityAdd2 = { };
        [JsonInclude, JsonPropertyName("SpeedUp")] private float[] m_SpeedUp = { };
        [JsonInclude, JsonPropertyName("Cost")] private int[] m_Cost = { };

        public int Id { get; init; }
        // 毫秒: 三轮车单程时长, 烤架/饮料机单个产出间隔
        public float MoveSpeed { get; init; }
        public int Capacity { get; init; }
        public int Capacity2 { get; init; }
        public int CostLength => m_Cost.Length;

        public int CapacityAdd(int j) => CLRefDataModule.At(m_CapacityAdd, j);
        public int CapacityAdd2(int j) => CLRefDataModule.At(m_CapacityAdd2, j);
        public float SpeedUp(int j) => CLRefDataModule.At(m_SpeedUp, j);
        public int Cost(int j) => CLRefDataModule.At(m_Cost, j);
    }
}
