// RefData table of tutorial guide steps, keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class GuideTable
    {
        public static bool ContainsKey(int key) => RefTable<Guide>.map.ContainsKey(key);

        public static Guide GuidesByKey(int key) => RefTable<Guide>.Get(key);
    }
}
