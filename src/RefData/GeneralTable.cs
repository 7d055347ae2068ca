// RefData table holding the single General row; filled by CLRefDataModule.Init.
namespace RefData
{
    public static class GeneralTable
    {
        public static General Instance { get; internal set; }
    }
}
