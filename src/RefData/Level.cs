// RefData row: a level, its model, next-level price and customer/order configuration.
using System.Text.Json.Serialization;

namespace RefData
{
    public class Level
    {
        [JsonInclude, JsonPropertyName("CusNum")] private int[] m_CusNum = { };
        [JsonInclude, JsonPropertyName("CusRatio")] private int[] m_CusRatio = { };
        [JsonInclude, JsonPropertyName("FoodNum")] private int[] m_FoodNum = { };
        [JsonInclude, JsonPropertyName("FoodRatio")] private int[] m_FoodRatio = { };
        [JsonInclude, JsonPropertyName("JuiceRatio")] private StructItemlList[] m_JuiceRatio = { };

        public int Id { get; init; }
        public string LevelModel { get; init; }
        public int Price { get; init; }
        public int NextLevel { get; init; }
        public int CusNumLength => m_CusNum.Length;
        public int CusRatioLength => m_CusRatio.Length;
        public int FoodNumLength => m_FoodNum.Length;
        public int FoodRatioLength => m_FoodRatio.Length;
        public int JuiceRatioLength => m_JuiceRatio.Length;

        // 第j+1波的顾客数, 之后按 CusRatio 权重随机 (下标i为i+1人)
        public int CusNum(int j) => CLRefDataModule.At(m_CusNum, j);
        public int CusRatio(int j) => CLRefDataModule.At(m_CusRatio, j);
        // 第j+1波订单的食物总数, 之后按 FoodRatio 权重随机每人食物数 (下标i为i+1份)
        public int FoodNum(int j) => CLRefDataModule.At(m_FoodNum, j);
        public int FoodRatio(int j) => CLRefDataModule.At(m_FoodRatio, j);
        // ItemId 食物id, ItemNum 权重
        public StructItemlList? JuiceRatio(int j) => CLRefDataModule.At(m_JuiceRatio, j);
    }
}
