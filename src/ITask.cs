public interface ITask
{
    bool Condition();

    void Excute();
}
