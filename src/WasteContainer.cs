/*
 * Collection point where a player standing in the trigger drops items. Every interval it takes one
 * item from the player, flies it into this object for recycling and plays a scale pop on the
 * container.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 收购站
/// </summary>
public class WasteContainer : MonoBehaviour
{
    public float interval = 0.2f;
    public float timer;

    private Tweener m_Tweener;

    private void OnTriggerStay(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }
        timer += Time.deltaTime;
        // Leftover time carries over between frames, so a long frame can drop several items.
        while(timer>interval)
        {
            timer -= interval;
            GameItem item;
            if(GameGlobal.instance.player.DiscardOne(out item))
            {
                // The waste flight recycles the item when it arrives, so nothing else needs to
                // free it.
                item.Fly2Waste(transform, Vector3.zero);
                if (m_Tweener == null)
                {
                    // The tween is built once and then reused.
                    m_Tweener = GameDisplayParams.instance.SetupItemScaleTweener(transform);
                }
                // The pop is not restarted while it is still running, so quick drops do not cut it
                // short.
                if (!m_Tweener.IsPlaying())
                {
                    m_Tweener.Rewind();
                    m_Tweener.PlayForward();
                }
            }         
        }     
    }
}
