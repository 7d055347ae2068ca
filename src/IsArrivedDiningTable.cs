/*
 * Conditional that succeeds once the agent stands on the target transform's position.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("是否抵达目标")]
[TaskCategory("MyGameConditionals")]
public class IsArrivedDiningTable : Conditional
{
    public SharedTransform target;

    public override TaskStatus OnUpdate()
    {
        // A squared distance under 0.01 means closer than 0.1 units in 3D, checked without a
        // square root.
        if ((transform.position - target.Value.position).sqrMagnitude < 0.01f)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
