public interface IPicker
{
    bool AlreadyFull();

    void Discard();
}
