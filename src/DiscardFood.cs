/*
 * Behavior-tree action that makes the waiter on this object drop everything its picker carries. It
 * succeeds at once, within a single tick.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

/// <summary>
/// 丢弃食物
/// </summary>
[TaskDescription("丢弃食物")]
[TaskCategory("MyGameActions/Waiter")]
public class DiscardFood : Action
{
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override TaskStatus OnUpdate()
    {
        m_Waiter.Discard();
        return TaskStatus.Success;
    }
}
