// RefData row: an item (1 coin, 2 skewer, 3 juice, 4 raw meat, 5 coin-cast effect).
namespace RefData
{
    public class Item
    {
        public int Id { get; init; }
        public string NameKey { get; init; }
        public int Price { get; init; }
        public EnumItemClass ItemClass { get; init; }
        public string Mode { get; init; }
        public string Icon { get; init; }
        public string ResEffectModel { get; init; }
    }
}
