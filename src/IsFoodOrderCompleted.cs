/*
 * Conditional that returns Success while its shared bool is true and Failure otherwise, re-reading
 * the value each tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("订单是否完成")]
[TaskCategory("MyGameConditionals")]
public class IsFoodOrderCompleted : Conditional
{
    public SharedBool isCompleted;

    public override TaskStatus OnUpdate()
    {
        if (isCompleted.Value)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
