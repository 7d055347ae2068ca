/*
 * Behavior-tree action that puts the porter's raw material into its target facility, one item per
 * elapsed interval of at least 0.3 seconds. It fails once the facility needs nothing more or when
 * a put-down does not happen, and it stays Running between put-downs.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

/// <summary>
/// 拿出原材料
/// </summary>
[TaskDescription("放下原材料")]
[TaskCategory("MyGameActions/Porter")]
public class TakeOutRawMat : Action
{
    public SharedFloat interval = 0.3f;
    
    private float timer;
    private ActorPorter m_Porter;

    public override void OnAwake()
    {
        m_Porter = GetComponent<ActorPorter>();
    }

    public override void OnStart()
    {
        timer = 0f;
        interval.Value = Mathf.Max(interval.Value,0.3f);
    }

    public override void OnReset()
    {
        interval = 0.3f;
    }

    public override TaskStatus OnUpdate()
    {
        timer += Time.deltaTime;

        if (m_Porter.PutdownEnough())
        {
            return TaskStatus.Failure;
        }

        while (timer > interval.Value)
        {
            timer -= interval.Value;
            
            //当手没有食物时，操作失败
            if (m_Porter.PutDown2Facility())
            {
                // Returns after one put-down even when more intervals have built up, so at most
                // one item moves per tick.
                return TaskStatus.Running;
            }

            return TaskStatus.Failure;
        }
        //当时间没到时，操作进行中
        return TaskStatus.Running;
    }
}
