/// <summary>
/// 音效和特效id: Pick, Drop 是音乐表id, 其余是特效表id
/// </summary>
public static class SfxType
{
    public const int Eat = 1;
    public const int Unlock = 2;
    public const int NextLevel = 4;
    public const int Pick = 5;
    public const int Drop = 6;
}
