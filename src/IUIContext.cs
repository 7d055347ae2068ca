public interface IUIContext
{
}
