/*
 * Behavior-tree action that has the porter take raw material from the provider pile, with one
 * attempt per elapsed pickInterval of at least 0.3 seconds. It stays Running until the porter is
 * full, and an empty pile only costs the interval.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

/// <summary>
/// 拿取原材料
/// </summary>
[TaskDescription("拿取原材料")]
[TaskCategory("MyGameActions/Porter")]
public class TakeRawMat : Action
{
    public SharedFloat pickInterval = 0.3f;
    private float timer;
    private ActorPorter m_Porter;

    public override void OnAwake()
    {
        m_Porter = GetComponent<ActorPorter>();
    }

    public override void OnStart()
    {
        timer = 0f;
        pickInterval.Value = Mathf.Max(pickInterval.Value,0.3f);
    }

    public override void OnReset()
    {
        pickInterval = 0.3f;
    }

    public override TaskStatus OnUpdate()
    {
        timer += Time.deltaTime;

        while (timer > pickInterval.Value)
        {
            timer -= pickInterval.Value;
            
            //一直拿取食物
            m_Porter.PickFromRawMatProvider();
            //当达到最大携带数量后，结束捡取
            if (m_Porter.AlreadyFull())
            {
                // Reaching full capacity ends the task with Failure, not Success.
                return TaskStatus.Failure;
            }
        }

        //当时间没到时，操作进行中
        return TaskStatus.Running;
    }
}
