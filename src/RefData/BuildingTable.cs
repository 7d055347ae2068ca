// RefData table of buildings (cart, BBQ, juice machine), keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class BuildingTable
    {
        public static bool ContainsKey(int key) => RefTable<Building>.map.ContainsKey(key);

        public static Building BuildingsByKey(int key) => RefTable<Building>.Get(key);
    }
}
