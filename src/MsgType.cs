/// <summary>
/// 消息类型
/// </summary>
public enum MsgType
{
    Update,
    LateUpdate,
    OnPerSecond,
    OnCoinChange,
    OnLevelExit,
    OnFacilityUnlock,
    OnBuildNewFoodOrder,
    OnTakeOneFromFullPile,
}
