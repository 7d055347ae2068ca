// RefData enum: the class of an item.
namespace RefData
{
    public enum EnumItemClass
    {
        None,
        RawMat,
        Food,
    }
}
