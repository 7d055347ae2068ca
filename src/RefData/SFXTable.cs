// RefData table of visual effects created by SfxMgr, keyed by id; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class SFXTable
    {
        public static bool ContainsKey(int key) => RefTable<SFX>.map.ContainsKey(key);

        public static SFX SFXsByKey(int key) => RefTable<SFX>.Get(key);
    }
}
