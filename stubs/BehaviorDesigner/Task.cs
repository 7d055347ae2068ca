// Stand-in for Behavior Designer's task base classes (Task, Action, Conditional), TaskStatus and task attributes.
// A task is a serialized part of its tree's graph; its tree ticks it (Tick): OnStart when entered, OnUpdate, OnEnd when done.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive, Failure, Success, Running
    }

    [Serializable]
    public abstract class Task
    {
        [NonSerialized] protected GameObject gameObject;
        [NonSerialized] protected Transform transform;
        [NonSerialized] protected Behavior Owner;
        [NonSerialized] internal bool m_Running;

        internal void Bind(Behavior owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
        }

        internal TaskStatus Tick()
        {
            if (!m_Running)
            {
                m_Running = true;
                OnStart();
            }
            var status = OnUpdate();
            if (status != TaskStatus.Running && m_Running)
            {
                m_Running = false;
                OnEnd();
            }
            return status;
        }

        // Ends the task if it is running (the tree was disabled).
        internal virtual void Stop()
        {
            if (m_Running)
            {
                m_Running = false;
                OnEnd();
            }
        }

        public virtual void OnAwake()
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnEnd()
        {
        }

        public virtual void OnReset()
        {
        }

        protected T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }

    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
            Category = category;
        }

        public string Category { get; }
    }

    public class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }

    public class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath)
        {
            IconPath = iconPath;
        }

        public string IconPath { get; }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }

        public string Tooltip { get; }
    }
}
