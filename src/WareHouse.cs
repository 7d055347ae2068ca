/*
 * Lets the player take items from the warehouse pile by standing in its trigger. Time spent in the
 * trigger is turned into one take every interval, and each taken item is handed to the player.
 */
using UnityEngine;

/// <summary>
/// 仓库
/// </summary>
/// <remarks>
/// 这里管理仓库的多个物品分成堆成的状态
/// </remarks>
public class WareHouse:MonoBehaviour
{
    public GameItemPile pile;

    public float interval = 0.3f;
    private float m_Timer;

    public void Initialize()
    {
        pile.Initialize();
    }

    private void OnTriggerStay(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }
        m_Timer += Time.deltaTime;
        // A long frame can give several items. For example, 0.7 s at a 0.3 interval gives two
        // items and leaves 0.1 s.
        while(m_Timer> interval)
        {
            m_Timer -= interval;
            PlayerController playerController = GameGlobal.instance.player;
            // The step's time is already used when this returns, so a full or missing player still
            // uses it up.
            if (!playerController)
            {
                return;
            }
            if (playerController.AlreadyFull())
            {
                return;
            }

            GameItem item;
            if (pile.TakeOut(out item))
            {
                playerController.Pick(item);
            }
        }      
    }
}
