/*
 * Behavior-tree condition that succeeds once the object's picker is full and fails while it has
 * room. The picker is found through IPicker, so a porter or a waiter both work.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 食物是否拿取足够
/// </summary>
[TaskDescription("手中的食物是否满了")]
[TaskCategory("MyGameConditionals/Waiter")]
public class IsFoodEnough : Conditional
{
    private IPicker m_Picker;

    public override void OnAwake()
    {
        m_Picker = gameObject.GetComponent<IPicker>();
    }

    public override TaskStatus OnUpdate()
    {
        if (!m_Picker.AlreadyFull())
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Success;
    }
}
