/*
 * Keeps the camera at a fixed height and angle over a point. It either snaps each frame onto a
 * followed target or animates toward a focus point. LateUpdate follows target while it is active,
 * except while an animated focus is running; that focus takes over until it finishes and fires its
 * callback once. Both kinds of focus find the camera position by casting back along the view
 * direction from the point to the plane at the camera's current height. GetMoveVector turns input
 * into a level, camera-relative world direction.
 */
using System;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private Transform target;
    
    //聚焦到场景
    private bool focusToggle;
    //  聚焦移动速率
    public float focusMoveSpeed = 50;
    private Action onFocus;
    //耗时时间
    public float needTime = 1;
    private float timer;
    //起点坐标
    private Vector3 startPoint;
    //终点坐标
    private Vector3 endPoint;
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (focusToggle)
        {
            OnFocusUpdate();
        }
        else
        {
            // Snaps instead of animating, so the camera tracks the target with no lag.
            if (target.gameObject.activeInHierarchy)
            {
                FocusTarget(target);
            }
        }
    }

    public Vector3 GetMoveVector(Vector3 vector)
    {
        var camForward = Vector3.ProjectOnPlane(transform.forward, Vector3.up).normalized;
        // The columns map x to camera right, y to world up and z to camera forward flattened onto
        // the ground, so input (0,0,1) moves straight ahead on the level.
        var matrix = new Matrix4x4(transform.right, Vector3.up, camForward, Vector4.zero);
        return matrix * (Vector4)vector;
    }

    internal void AlwaysFocus(Transform target)
    {
        this.target = target;
    }

    private void OnFocusUpdate()
    {
        if (focusToggle)
        {
            timer += Time.deltaTime;
            // Lerp clamps t at 1, so the last frame lands exactly on endPoint even after timer has
            // passed needTime.
            transform.position = Vector3.Lerp(startPoint,endPoint,timer/needTime);
            if (timer > needTime)
            {
                focusToggle = false;
                // The callback is cleared after its one call, so a later focus cannot fire it
                // again.
                onFocus?.Invoke();
                onFocus = null;
            }
        }
    }
    
    /// <summary>
    /// 聚焦板块
    /// </summary>
    public void FocusTargetWithAnim(Transform target,Action onFocus)
    {
        if (TryGetFocusTargetCamWorldPos(target, out var endPoint))
        {
            this.onFocus = onFocus;
            this.endPoint = endPoint;
            this.startPoint = transform.position;
            // Duration scales with distance: 100 units at focusMoveSpeed 50 takes 2 seconds. A
            // zero distance gives needTime 0, and the move finishes on its next frame.
            this.needTime = (this.endPoint - this.startPoint).magnitude / focusMoveSpeed;
            timer = 0;
            focusToggle = true;
        }
    }
    
    public void FocusTargetWithAnim(Vector3 targetPos,Action onFocus)
    {
        if (TryGetFocusTargetCamWorldPos(targetPos, out var endPoint))
        {
            this.onFocus = onFocus;
            this.endPoint = endPoint;
            this.startPoint = transform.position;
            this.needTime = (this.endPoint - this.startPoint).magnitude / focusMoveSpeed;
            timer = 0;
            focusToggle = true;
        }
    }
    
    public void FocusTarget(Transform target)
    {
        if (TryGetFocusTargetCamWorldPos(target, out var endPoint))
        {
            transform.position = endPoint;
        }
    }

    public void FocusTarget(Vector3 targetPos)
    {
        if (TryGetFocusTargetCamWorldPos(targetPos, out var endPoint))
        {
            transform.position = endPoint;
        }
    }
    
    private bool TryGetFocusTargetCamWorldPos(Transform focusTarget, out Vector3 focusWorldPos)
    {
        focusWorldPos = Vector3.zero;
        if (!focusTarget)
        {
            return false;
        }
        return TryGetFocusTargetCamWorldPos(focusTarget.position,out focusWorldPos);
    }
    
    private bool TryGetFocusTargetCamWorldPos(Vector3 focusPos, out Vector3 focusWorldPos)
    {
        focusWorldPos = Vector3.zero;
        // A downward normal with distance equal to the camera's y makes the plane hold every point
        // at the camera's height.
        var plane = new Plane(-Vector3.up, transform.position.y);
        // Casting backward along the view direction from the focus point reaches the spot where
        // the camera must sit to look at that point; the cast fails if the ray points away from
        // the plane.
        var direction = -transform.forward;
        if (plane.Raycast(new Ray()
        {
            origin = focusPos,
            direction = direction
        }, out var distance))
        {
            focusWorldPos = focusPos + direction * distance;
            return true;
        }
        return false;
    }
}
