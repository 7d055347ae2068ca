/*
 * Behavior-tree condition that succeeds when the waiter's target order has received enough of the
 * food its current facility makes, and fails otherwise. The waiter is looked up once in OnAwake.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 检查订单中的要求的食物是否被完成
/// </summary>
[TaskDescription("检测")]
[TaskCategory("MyGameConditionals/Waiter")]
public class CheckOrderSpecifyFoodCompleted : Conditional
{
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override TaskStatus OnUpdate()
    {
        if (m_Waiter.TargetOrderIsGiveEnough())
        {
            return TaskStatus.Success;
        }
        
        return TaskStatus.Failure;
        
    }
}
