// RefData enum: how a guide step is dealt with.
namespace RefData
{
    public enum GuideToolType
    {
        Pointer,
        Wait,
    }
}
