/*
 * Behavior-tree action that hands the waiter's carried food to its target order, with one TakeOut
 * per elapsed interval of at least 0.3 seconds. It fails when the waiter carries nothing or when
 * the order already has enough of the facility's food, and otherwise stays Running.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

/// <summary>
/// 拿出食物
/// </summary>
[TaskDescription("拿出食物")]
[TaskCategory("MyGameActions/Waiter")]
public class TakeOutFood : Action
{
    public SharedFloat interval = 0.3f;

    private float timer;
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override void OnStart()
    {
        timer = 0f;
        interval.Value = Mathf.Max(interval.Value,0.3f);
    }

    public override TaskStatus OnUpdate()
    {
        // Checked before the timer advances, so an empty-handed waiter fails at once.
        if (!m_Waiter.HaveFood())
        {
            return TaskStatus.Failure;
        }

        timer += Time.deltaTime;

        while (timer > interval.Value)
        {
            timer -= interval.Value;
            
            if (!m_Waiter.TargetOrderIsGiveEnough())
            {
                //一直送出食物 直到食物送完 或 订单完成
                m_Waiter.TakeOut();
            }
            else
            {
                return TaskStatus.Failure;
            }
        }

        //当时间没到时，操作进行中
        return TaskStatus.Running;
    }
}
