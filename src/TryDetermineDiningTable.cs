/*
 * Behavior-tree condition that asks the waiter for an order wanting its chosen food, and for that
 * order's table. On success it writes the table's waiter serving point into the shared
 * tableTransform and succeeds; otherwise it fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 确定餐位
/// </summary>
[TaskDescription("尝试取根据手中食物种类确定可服务的餐桌")]
[TaskCategory("MyGameConditionals")]
public class TryDetermineDiningTable : Conditional
{
    public SharedVector3 tableTransform;
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override TaskStatus OnUpdate()
    {
        if (m_Waiter.TryDetermineDiningTable(out var diningTable))
        {
            tableTransform.Value = diningTable.GetWaiterServerPoint();
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
