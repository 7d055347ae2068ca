/*
 * Behavior tree action that plays the eat animation and an eating sound at the customer's mouth,
 * then waits eatDuration seconds. After that it consumes the table's food through
 * ActorCustomer.Eat and switches back to idle.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("吃食物")]
[TaskCategory("MyGameActions")]
public class EatFood : Action
{
    private ActorCustomer actor;
    public SharedFloat eatDuration;
    private float timer;

    public override void OnAwake()
    {
        actor = GetComponent<ActorCustomer>();
    }

    public override void OnStart()
    {
        timer = 0;
        actor.PlayEat();
        Singleton<SfxMgr>.instance.CreateSfx(SfxType.Eat, actor.mouth);
    }

    public override TaskStatus OnUpdate()
    {
        timer += UnityEngine.Time.deltaTime;
        // Returns Running until elapsed time strictly exceeds eatDuration; each re-entry starts
        // from OnStart's zeroed timer.
        if (timer > eatDuration.Value)
        {
            timer -= eatDuration.Value;
            actor.Eat();
            actor.PlayIdle();
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }
}
