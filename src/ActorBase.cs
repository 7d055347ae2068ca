/// <summary>
/// Abstract in-game actor with a public actorId; subclasses implement Initialize, Enable and
/// OnRecycle.
/// </summary>
public abstract class ActorBase : BaseObjectInGame
{
    public int actorId;
    public abstract void Initialize();
    public abstract void Enable();
    public abstract void OnRecycle();
}
