/*
 * Action that, on its first update, makes the customer call for food and place an order at its
 * dining table, then succeeds at once.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("叫餐")]
[TaskCategory("MyGameActions")]
public class OrderFood : Action
{
    private ActorCustomer actor;

    public override void OnAwake()
    {
        actor = GetComponent<ActorCustomer>();
    }

    public override void OnStart()
    {
    }

    public override TaskStatus OnUpdate()
    {
        actor.OrderFood();
        return TaskStatus.Success;
    }
}
