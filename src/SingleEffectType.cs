/// <summary>
/// 资源特效id
/// </summary>
public static class SingleEffectType
{
    public const int UnlockCast = 5;
}
