// RefData row: a sound (clip path) played by AudioMgr.
namespace RefData
{
    public class Music
    {
        public int Id { get; init; }
        public string Route { get; init; }
    }
}
