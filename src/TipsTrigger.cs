/*
 * Shows a word tip while the player stands in this trigger. Entry creates a tip at the tips root,
 * or at this object when none is set. Exit hides the tip and returns it to the tip manager.
 * Destruction does the same, so a tip is not left showing.
 */
using UnityEngine;

public class TipsTrigger:MonoBehaviour
{
    [SerializeField]
    private string m_Tips = "fku";
    [SerializeField]
    private Transform m_TipsRoot;

    private WUGUIWordTips m_UITips;

    public void OnTriggerEnter(Collider other)
    {
        if(!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }
        // Each player entry creates a new tip and overwrites the stored reference.
        m_UITips = WUGUIWordTipsMgr.instance.Create(m_TipsRoot == null ? transform : m_TipsRoot,m_Tips);
    }

    public void OnTriggerExit(Collider other)
    {
        if (!GameGlobal.IsPlayer(other.gameObject))
        {
            return;
        }
        // The reference is null when no tip is showing, so a second exit does nothing.
        if(m_UITips!=null)
        {
            m_UITips.Hide();
            WUGUIWordTipsMgr.instance.Recycle(m_UITips);
            // Clearing the reference stops OnDestroy from recycling the same tip again.
            m_UITips = null;
        }
    }

    private void OnDestroy()
    {
        if (m_UITips != null)
        {
            m_UITips.Hide();
            WUGUIWordTipsMgr.instance.Recycle(m_UITips);
            m_UITips = null;
        }
    }
}
