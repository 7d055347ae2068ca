// RefData table of actors (player, customers, staff), keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class ActorTable
    {
        public static bool ContainsKey(int key) => RefTable<Actor>.map.ContainsKey(key);

        public static Actor ActorsByKey(int key) => RefTable<Actor>.Get(key);
    }
}
