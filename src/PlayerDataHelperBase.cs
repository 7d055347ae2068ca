/// <summary>
/// Contract for loading, saving and releasing the player save storage.
/// </summary>
public abstract class PlayerDataHelperBase
{
    public abstract PlayerData Load(string path);
	public abstract void Save(PlayerData data, string path);
	public abstract void OnDestory();
}
