/*
 * Wraps one pooled resource-cost effect object. PlayCast starts an UnlockDisplay flight from the
 * object's current transform toward a world point. Update steps the flight every frame. When the
 * flight finishes, it stops and returns itself to ResEffectMonoMgr.
 */
using UnityEngine;

public class ResEffectItem
{
    public GameObject gameObject;
    public Transform transform;
    public int resId;

    private UnlockDisplay m_UnlockDisplay;
    private bool m_PlayToggle;

    public ResEffectItem(GameObject go)
    {
        gameObject = go;
        transform = go.transform;
        m_UnlockDisplay = new UnlockDisplay();
    }

    [ContextMenu("PlayCast")]
    public void PlayCast(Vector3 targetPos)
    {
        // The flight's frame is captured from the transform at this moment, so position and
        // rotation must be set first.
        m_UnlockDisplay.Initialize(transform, targetPos);
        m_PlayToggle = true;
    }

    public void Update()
    {
        if (!m_PlayToggle)
        {
            return;
        }
        // UnlockDisplay reports true once its time fraction passes 1.
        if (m_UnlockDisplay.Update())
        {
            m_PlayToggle = false;
            Singleton<ResEffectMonoMgr>.instance.Recycle(this);
        }
    }

    /// <summary>
    /// Stops a pending flight so a pooled item does not move after being reset.
    /// </summary>
    public void OnRecycle()
    {
        m_PlayToggle = false;
    }
}
