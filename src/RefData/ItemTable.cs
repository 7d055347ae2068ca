// RefData table of items (coin, foods, raw material, effects), keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class ItemTable
    {
        public static bool ContainsKey(int key) => RefTable<Item>.map.ContainsKey(key);

        public static Item ItemsByKey(int key) => RefTable<Item>.Get(key);
    }
}
