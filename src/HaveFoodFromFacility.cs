/*
 * Behavior-tree condition that succeeds while the facility picked by the waiter's last
 * TryDetermineFoodFacility has produced food waiting, and fails otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 是否有食品设备生产的食品
/// </summary>
[TaskDescription("是否有机器生产的食物")]
[TaskCategory("MyGameConditionals")]
public class HaveFoodFromFacility : Conditional
{
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override TaskStatus OnUpdate()
    {
        if (!m_Waiter.HaveFoodFromFacility())
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Success;
    }
}
