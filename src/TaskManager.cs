using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskMgr : Singleton<TaskMgr>
{
    public List<ITask> taskList = new List<ITask>();

    public void ExcuteDelayTask(Action action, float delay)
    {
        DelayTask task = new DelayTask();
        task.action = action;
        task.delay = Time.time + delay;
        taskList.Add(task);
    }

    public void ExcuteDelayFrameTask(Action action,int delayFrame)
    {
        DelayFrameTask task = new DelayFrameTask();
        task.action = action;
        task.frame = Time.frameCount + delayFrame;
        taskList.Add(task);
        Debug.Log("start f:" + Time.frameCount);
    }

    public void Update()
    {
        for (int i = 0; i < taskList.Count; i++)
        {
            var task = taskList[i];
            if (task.Condition())
            {
                task.Excute();
                taskList.RemoveAt(i);
                i--;
            }
        }
    }
}

public class DelayTask : ITask
{
    public float delay;
    public Action action;

    public bool Condition()
    {
        return Time.time > delay;
    }

    public void Excute()
    {
        action?.Invoke();
    }
}

public class DelayFrameTask : ITask
{
    public int frame;
    public Action action;
    
    public bool Condition()
    {
        return Time.frameCount > frame;
    }

    public void Excute()
    {
        action?.Invoke();
    }
}
