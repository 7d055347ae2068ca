public interface IFacility
{
    void Initialize();

    void Enable();
}
