/*
 * Behavior-tree condition for a porter. It asks for the facility that most needs raw material,
 * which the porter also stores for later put-downs. On success it writes that facility's fill
 * point into the shared fillPoint, for the tree's movement to use.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 是否有食品机器需要添加原材料
/// </summary>
[TaskDescription("是否有需要填补原材料的食品设备")]
[TaskCategory("MyGameConditionals/Porter")]
public class HaveFacilityNeedFillRawMat : Conditional
{
    public SharedVector3 fillPoint;
    private ActorPorter m_Porter;

    public override void OnAwake()
    {
        m_Porter = GetComponent<ActorPorter>();
    }

    public override TaskStatus OnUpdate()
    {
        if (m_Porter.TryGetFoodFacilityOfMostNeedFill(out var facility))
        {
            this.fillPoint.Value = facility.GetFillRawMatPoint();
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
