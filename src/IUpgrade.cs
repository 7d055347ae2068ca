public interface IUpgrade
{
    void ApplyUpgrade(int level);
}
