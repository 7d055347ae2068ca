/*
 * Behavior-tree condition that asks the waiter to choose the food orders most need and the
 * facility that makes it, storing both on the waiter. On success it writes the facility's
 * take-food point into the shared variable.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 确定食品设施
/// </summary>
[TaskDescription("尝试取根据手中食物种类确定可取餐的设施")]
[TaskCategory("MyGameConditionals")]
public class TryDetermineFoodFacility : Conditional
{
    public SharedVector3 takeFoodPoint;
    private ActorWaiter m_Waiter;

    public override void OnAwake()
    {
        m_Waiter = GetComponent<ActorWaiter>();
    }

    public override TaskStatus OnUpdate()
    {
        if (m_Waiter.TryDetermineFoodFacility(out var takeFoodPoint))
        {
            this.takeFoodPoint.Value = takeFoodPoint;
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
