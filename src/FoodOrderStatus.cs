/// <summary>
/// 订单状态
/// </summary>
public enum FoodOrderStatus
{
    Placing,
    Running,
    Completed,
}
