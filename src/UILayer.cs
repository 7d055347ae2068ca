/// <summary>
/// 界面层级,由后到前
/// </summary>
public enum UILayer
{
    World,
    WorldOp,
    Normal_Pre,
    Normal,
    Addition,
    Top,
}
