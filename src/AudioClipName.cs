/// <summary>
/// 音乐表id
/// </summary>
public static class AudioClipName
{
    public const int pay_coin_1 = 1;
    public const int Gift = 3;
}
