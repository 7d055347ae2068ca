/*
 * Conditional task that returns Success on every update without checking any table.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("是否有空餐桌")]
[TaskCategory("MyGameConditionals")]
public class HaveEmptyDiningTable : Conditional
{
    public override TaskStatus OnUpdate()
    {

        return TaskStatus.Success;
    }
}
