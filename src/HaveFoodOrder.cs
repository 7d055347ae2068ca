/*
 * Behavior-tree condition that succeeds while the food order manager reports a pending order, and
 * fails otherwise. It needs no actor component.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 是否有待服务的订单
/// </summary>
[TaskDescription("是否有订单")]
[TaskCategory("MyGameConditionals")]
public class HaveFoodOrder : Conditional
{
    public override TaskStatus OnUpdate()
    {
        if (!Singleton<FoodOrderMgr>.instance.HaveFoodOrder())
        {
            return TaskStatus.Failure;
        }
        return TaskStatus.Success;
    }
}
