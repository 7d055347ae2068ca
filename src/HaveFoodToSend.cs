/*
 * Behavior-tree condition that succeeds while the waiter's picker holds at least one item, so
 * delivery can go on, and fails when the picker is empty.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 是否有食物待送出
/// </summary>
[TaskDescription("手中是否还有食物")]
[TaskCategory("MyGameConditionals/Waiter")]
public class HaveFoodToSend : Conditional
{
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override TaskStatus OnUpdate()
    {
        if (m_Waiter.HaveFood())
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
