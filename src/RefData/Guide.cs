// RefData row: a tutorial step; GuideStepParameters are paths under the level object.
using System.Text.Json.Serialization;

namespace RefData
{
    public class Guide
    {
        [JsonInclude, JsonPropertyName("GuideStepParameters")] private string[] m_GuideStepParameters = { };

        public int Id { get; init; }
        public GuideToolType GuideToolType { get; init; }
        public PointObjType PointObjType { get; init; }
        public string GuideVoice { get; init; }
        // 0 表示引导结束
        public int NextId { get; init; }
        public int GuideStepParametersLength => m_GuideStepParameters.Length;

        public string GuideStepParameters(int j) => CLRefDataModule.At(m_GuideStepParameters, j);
    }
}
