/*
 * Customer actor driven by a Behavior Designer tree. Initialize copies move speed from the actor
 * table into the tree, and Setup stores the dining table id, writes the table, seat and spawn
 * points and starts the tree. Tree tasks then call back into OrderFood, HaveFood, Eat and the
 * Play* animation helpers. The dining table id is the key for every table query here;
 * NotifyOrderCompleted flips the tree's completion flag, and OnRecycle clears the id to -1 and
 * stops the tree.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ActorCustomer : ActorBase
{
    [SerializeField]
    private BehaviorTree m_Tree;

    [SerializeField]
    private AnimationMotor m_Anim;
    
    /// <summary>
    /// Set by Setup and reset to -1 on recycle; every DiningTableMgr lookup in this class goes
    /// through it.
    /// </summary>
    private int m_DiningTableId;

    [SerializeField] private Transform m_Mouth;

    
    public int diningTableId => m_DiningTableId;

    /// <summary>
    /// Falls back to the actor's own transform when no mouth point is assigned, so effects anchored
    /// here always get a transform.
    /// </summary>
    public Transform mouth => m_Mouth != null ? m_Mouth : transform;

    public override void Initialize()
    {
        // An actor id with no table row leaves the tree variables as they were, including
        // IsOrderCompleted.
        if (!RefData.ActorTable.ContainsKey(actorId))
        {
            return;
        }

        RefData.Actor actor = RefData.ActorTable.ActorsByKey(actorId);

        // Table speeds are stored in hundredths, so a MoveSpeed of 250 becomes 2.5 in the tree.
        m_Tree.SetVariableValue("MoveSpeed", actor.MoveSpeed / 100f);
        m_Tree.SetVariableValue("IsOrderCompleted", false);
    }

    public override void Enable()
    {
        m_Tree.EnableBehavior();
    }

    internal void OrderFood()
    {
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIBubbleMgr>.instance.Create(transform, "老板,上菜上菜!");
        Singleton<DiningTableMgr>.instance.Get(m_DiningTableId)?.PlaceOrder();
    }

    internal bool HaveFood()
    {
        return Singleton<DiningTableMgr>.instance.Get(m_DiningTableId).HaveFood();
    }

    public void Setup(int dining, Vector3 tablePoint, Vector3 seatPoint, Vector3 bornPoint)
    {
        m_DiningTableId = dining;
        m_Tree.SetVariableValue("TablePoint", tablePoint);
        m_Tree.SetVariableValue("SeatPoint", seatPoint);
        m_Tree.SetVariableValue("BornPoint", bornPoint);
        m_Tree.EnableBehavior();
    }

    internal void Eat()
    {
        Singleton<DiningTableMgr>.instance.Get(m_DiningTableId)?.Consume();
        int wordLength = RefData.GeneralTable.Instance.CustomersWordsLength;
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
        // length-1.
        int index = Random.Range(0, wordLength);
        string words = RefData.GeneralTable.Instance.CustomersWords(index);
        
        WorldUGUIMgrBase<WUGUIWordTips, WUGUIBubbleMgr>.instance.Create(transform, words);
    }
    
    public void NotifyOrderCompleted()
    {
        m_Tree.SetVariableValue("IsOrderCompleted", true);
    }

    internal void PlayWalk()
    {
        m_Anim?.PlayAnimation(m_Anim.run);
    }

    internal void PlayIdle()
    {
        m_Anim?.PlayAnimation(m_Anim.idle);
    }

    internal void PlayEat()
    {
        m_Anim?.PlayAnimation(m_Anim.eat);
    }

    public override void OnRecycle()
    {
        // -1 marks the customer as having no table until Setup assigns one again.
        m_DiningTableId = -1;
        m_Tree.DisableBehavior();
    }
}
