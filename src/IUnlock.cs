public interface IUnlock
{
    void Unlock();
}
