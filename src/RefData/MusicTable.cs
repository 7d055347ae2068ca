// RefData table of sounds played by AudioMgr, keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class MusicTable
    {
        public static bool ContainsKey(int key) => RefTable<Music>.map.ContainsKey(key);

        public static Music MusicsByKey(int key) => RefTable<Music>.Get(key);
    }
}
