/*
 * Action that hands its own actor back to ActorMgr for recycling and succeeds immediately. The
 * actor is found with GetComponent on awake, and the reference is dropped after the call.
 */
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("MyGameActions")]
[TaskDescription("回收角色")]
public class RecycleActor : Action
{
    private ActorBase m_Actor;

    public override void OnAwake()
    {
        m_Actor = gameObject.GetComponent<ActorBase>();
    }

    public override TaskStatus OnUpdate()
    {
        Singleton<ActorMgr>.instance.Recycle(m_Actor);
        m_Actor = null;
        return TaskStatus.Success;
    }
}
