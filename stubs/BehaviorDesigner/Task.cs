// Stand-in for Behavior Designer's task base classes (Task, Action, Conditional), TaskStatus and task attributes.
// Tasks are run by their owner (a test or the host) after Behavior.AddTask.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive, Failure, Success, Running
    }

    public abstract class Task
    {
        protected GameObject gameObject;
        protected Transform transform;
        protected Behavior Owner;

        internal void Bind(Behavior owner)
        {
            Owner = owner;
            gameObject = owner.gameObject;
            transform = owner.transform;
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
