/*
 * Conditional that asks ActorCustomer.HaveFood each tick and succeeds only while the customer's
 * assigned dining table holds food, so the tree can wait before EatFood.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("是否有食物")]
[TaskCategory("MyGameConditionals")]
public class HaveFoodToEat : Conditional
{
    private ActorCustomer actor;

    public override void OnAwake()
    {
        actor = GetComponent<ActorCustomer>();
    }

    public override TaskStatus OnUpdate()
    {
        if (actor.HaveFood())
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
