// RefData row: the single row of general settings.
using System.Text.Json.Serialization;

namespace RefData
{
    public class General
    {
        [JsonInclude, JsonPropertyName("Customers")] private int[] m_Customers = { };
        [JsonInclude, JsonPropertyName("CustomersWords")] private string[] m_CustomersWords = { };
        [JsonInclude, JsonPropertyName("CoinGainNum")] private StructItemlList[] m_CoinGainNum = { };

        public int FoodRawMat { get; init; }
        public int CustomersLength => m_Customers.Length;
        public int CustomersWordsLength => m_CustomersWords.Length;
        public int CoinGainNumLength => m_CoinGainNum.Length;

        public int Customers(int j) => CLRefDataModule.At(m_Customers, j);
        public string CustomersWords(int j) => CLRefDataModule.At(m_CustomersWords, j);
        // ItemId 收益分段, ItemNum 该段掉落的金币个数
        public StructItemlList? CoinGainNum(int j) => CLRefDataModule.At(m_CoinGainNum, j);
    }
}
