/*
 * Action that turns the agent about the vertical axis toward a target transform, or toward
 * targetPos when no transform is set. It rotates by at most maxLookAtRotationDelta degrees per
 * tick and succeeds once the flattened facing is within one degree of the target direction.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Movement = BehaviorDesigner.Runtime.Tasks.Movement;
using UnityEngine;

[TaskCategory("MyGameActions")]
[TaskDescription("Move towards the specified position. The position can either be specified by a transform or position. If the transform is used then the position will not be used.")]
[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
public class LookAtTarget : Action
{
    public SharedFloat maxLookAtRotationDelta;

    public SharedTransform target;
    public SharedVector3 targetPos;

    public override TaskStatus OnUpdate()
    {
        // Unity's implicit bool on a Transform is false for null or destroyed objects, which is
        // what selects targetPos.
        var direction = (target.Value ? target.Value.position : targetPos.Value) - transform.position;
        // Zeroing y keeps the turn yaw-only, so targets above or below the agent never tilt it.
        direction.y = 0;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction, Vector3.up), maxLookAtRotationDelta.Value);

        var forward = transform.forward;
        forward.y = 0;
        if (Vector3.Angle(forward, direction) < 1)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public override void OnReset()
    {
        // Default of 10 degrees per tick: a 90-degree turn takes 9 ticks.
        maxLookAtRotationDelta.Value = 10f;
    }
}
