// RefData row: a visual effect (prefab path) created by SfxMgr.
namespace RefData
{
    public class SFX
    {
        public int Id { get; init; }
        public string Route { get; init; }
    }
}
