/*
 * NavMesh movement task that sets the agent's destination once at start, to a target GameObject's
 * position or to targetPosition when none is given. It plays the run clip while moving and idle
 * when it ends. Arrival compares a distance against arriveDistance, using the horizontal
 * straight-line distance while the path is pending or when the agent reports a huge remaining
 * distance.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Movement;
using Movement = BehaviorDesigner.Runtime.Tasks.Movement;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;
using UnityEngine;
using UnityEngine.AI;

[TaskCategory("MyGameActions")]
[TaskDescription("Move towards the specified position. The position can either be specified by a transform or position. If the transform is used then the position will not be used.")]
[TaskIcon("Assets/Behavior Designer Movement/Editor/Icons/{SkinColor}MoveTowardsIcon.png")]
public class MoveTowards2D : NavMeshMovement
{
    [Tooltip("Should the agent be looking at the target position?")]
    public SharedBool lookAtTarget = true;

    [Tooltip("Max rotation delta if lookAtTarget is enabled")]
    public SharedFloat maxLookAtRotationDelta;

    [Tooltip("The GameObject that the agent is moving towards")]
    public SharedGameObject target;

    [Tooltip("If target is null then use the target position")]
    public SharedVector3 targetPosition;

    private AnimationMotor motor = null;

    public override void OnAwake()
    {
        base.OnAwake();
        // The motor may sit on a child object; with none found, every motor call below is skipped
        // by the null-conditional.
        motor = gameObject.GetComponentInChildren<AnimationMotor>();
    }

    public override void OnStart()
    {
        // Unity's NavMeshAgent only takes paths while enabled, so it is switched on before the
        // destination is set.
        navMeshAgent.enabled = true;
        base.OnStart();
        // The destination is set only here, so a target GameObject that moves later is not
        // followed during this task.
        SetDestination(Target());
    }

    public override TaskStatus OnUpdate()
    {
        if (HasArrived())
        {
            return TaskStatus.Success;
        }

        motor?.PlayAnimation(motor.run);

        return TaskStatus.Running;
    }

    protected override bool HasArrived()
    {
        float distance;

        // While the path is still pending, remainingDistance is not yet meaningful, so the 2D
        // distance stands in.
        if (navMeshAgent.pathPending)
        {
            distance = GameUtils.Distance2D(transform.position, Target());
        }
        else
        {
            distance = navMeshAgent.remainingDistance;
            // Values above 999 include the Infinity Unity reports when remaining distance is
            // unknown; those fall back to the 2D distance.
            if (distance > 999)
            {
                distance = GameUtils.Distance2D(transform.position, Target());
            }
        }

        return distance <= arriveDistance.Value;
    }

    protected Vector3 Target()
    {
        // Either an unset shared variable or a null GameObject selects the fallback position.
        if (target == null || target.Value == null)
        {
            return targetPosition.Value;
        }

        return target.Value.transform.position;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Runs whenever the task ends, so idle follows both arrival and abort.
        motor?.PlayAnimation(motor.idle);
    }
}
