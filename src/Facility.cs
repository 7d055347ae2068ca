/// <summary>
/// Game object component that adds a build id to the inherited instance id and type.
/// </summary>
public class Facility : BaseObjectInGame
{
    public int buildId;
}
