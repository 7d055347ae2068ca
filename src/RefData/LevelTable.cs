// RefData table of levels, keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class LevelTable
    {
        public static bool ContainsKey(int key) => RefTable<Level>.map.ContainsKey(key);

        public static Level LevelsByKey(int key) => RefTable<Level>.Get(key);
    }
}
