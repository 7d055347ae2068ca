/*
 * Behavior-tree action that keeps the waiter taking items from its chosen facility, with one
 * attempt per elapsed pickInterval of at least 0.3 seconds. It returns Running until the picker is
 * full, then Success.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

/// <summary>
/// 拿取食物
/// </summary>
[TaskDescription("拿取食物")]
[TaskCategory("MyGameActions/Waiter")]
public class TakeFood : Action
{
    public SharedFloat pickInterval = 0.3f;
    private float timer;
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override void OnStart()
    {
        timer = 0f;
        pickInterval.Value = Mathf.Max(pickInterval.Value, 0.3f);
    }

    public override void OnReset()
    {
        pickInterval = 0.3f;
    }

    public override TaskStatus OnUpdate()
    {
        timer += Time.deltaTime;

        if (!m_Waiter.AlreadyFull())
        {
            // An attempt at an empty facility still uses up its interval, so the waiter simply
            // retries on the next interval.
            while (timer > pickInterval.Value)
            {
                timer -= pickInterval.Value;

                //从食物设施拿取食物
                m_Waiter.PickFromFoodFacility();
            }

            return TaskStatus.Running;
        }

        return TaskStatus.Success;
    }
}
