// Stand-in for Behavior Designer's parent tasks that the actors' graphs use: Sequence and Selector (composites),
// Repeater (forever), UntilSuccess and ReturnSuccess (decorators). A repeating decorator starts its child again on the next tick.
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class ParentTask : Task
    {
        public List<Task> children = new List<Task>();

        internal override void Stop()
        {
            children.ForEach(child => child.Stop());
            base.Stop();
        }
    }

    public abstract class Composite : ParentTask
    {
        private int m_Index;

        public override void OnStart()
        {
            m_Index = 0;
        }

        // Runs the children in order, in the same tick, until one is running or ends with the given status.
        protected TaskStatus RunUntil(TaskStatus end)
        {
            for (; m_Index < children.Count && m_Running; m_Index++)
            {
                var status = children[m_Index].Tick();
                if (status == TaskStatus.Running || status == end)
                {
                    return status;
                }
            }
            return end == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
        }
    }

    public class Sequence : Composite
    {
        public override TaskStatus OnUpdate()
        {
            return RunUntil(TaskStatus.Failure);
        }
    }

    public class Selector : Composite
    {
        public override TaskStatus OnUpdate()
        {
            return RunUntil(TaskStatus.Success);
        }
    }

    public abstract class Decorator : ParentTask
    {
    }

    public class Repeater : Decorator
    {
        public override TaskStatus OnUpdate()
        {
            children[0].Tick();
            return TaskStatus.Running;
        }
    }

    public class UntilSuccess : Decorator
    {
        public override TaskStatus OnUpdate()
        {
            return children[0].Tick() == TaskStatus.Success ? TaskStatus.Success : TaskStatus.Running;
        }
    }

    public class ReturnSuccess : Decorator
    {
        public override TaskStatus OnUpdate()
        {
            return children[0].Tick() == TaskStatus.Running ? TaskStatus.Running : TaskStatus.Success;
        }
    }
}
