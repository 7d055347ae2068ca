// RefData struct: an (item id, number) pair used by array columns.
namespace RefData
{
    public struct StructItemlList
    {
        public int ItemId { get; init; }
        public int ItemNum { get; init; }
    }
}
