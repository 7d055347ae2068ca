/*
 * Base for world-space UI that can face the main camera and follow a target transform, with
 * per-frame updates driven by WorldUIManager while the object is registered.
 */
using UnityEngine;

public class WorldUIBase : MonoBehaviour
{
    protected bool m_JoinRotateUpdate = true;

    protected Transform m_FollowTarget;

    public bool joinRotateUpdate
    {
        get => m_JoinRotateUpdate;
        set => m_JoinRotateUpdate = value;
    }

    public Transform followTarget
    {
        get => m_FollowTarget;
        set => m_FollowTarget = value;
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // The flag is read at call time, so registration and unregistration pair up only if it
        // stays the same between Show and Hide; a second Show without a Hide makes the manager log
        // a duplicate error.
        if (!m_JoinRotateUpdate) return;
        WorldUIManager.instance.RegisterWorldUI(this);
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        if (!m_JoinRotateUpdate) return;
        WorldUIManager.instance.UnRegisterWorldUI(this);
    }

    public void UpdateRotate()
    {
        var forward = (transform.position - Camera.main.transform.position).normalized;
        // The up vector is perpendicular to both the view direction and the camera's right axis,
        // so the panel tilts with the camera instead of staying world-upright.
        var up = Vector3.Cross(forward, Camera.main.transform.right);
        transform.rotation = Quaternion.LookRotation(forward, up);
    }

    public void UpdateFollowTarget()
    {
        if (m_FollowTarget != null) transform.position = m_FollowTarget.position;
    }
}
