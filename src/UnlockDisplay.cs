/*
 * Moves a transform along an arc to a target point. Initialize gives the transform a random roll
 * and snapshots its world-to-local and local-to-world matrices. It then stores the target in that
 * local frame. Update moves the transform along that frozen frame: x and z move linearly, and y
 * adds a curve offset. Update also spins the transform about its local x axis, and reports true
 * once the set duration has passed.
 */
using UnityEngine;

/// <summary>
/// 资源消耗飞行的显示效果控制
/// </summary>
[System.Serializable]
public class UnlockDisplay
{
    private float timer;
    private Transform m_AnimTransform;

    private float endPosX;
    private float endPosY;
    private float endPosZ;

    /// <summary>
    /// These are snapshots, so the spin applied in Update does not bend the path.
    /// </summary>
    private Matrix4x4 referenceW2L;
    private Matrix4x4 referenceL2W;

    private GameDisplayParams.ResCostDisplayParams displayParams;

    public void Initialize(Transform animTransform, Vector3 targetPos)
    {
        displayParams = GameDisplayParams.instance.resCostParams;
        // The roll is applied before the matrices are taken, so it rotates the whole flight plane.
        animTransform.Rotate(0, 0, Random.Range(displayParams.randomRotateRange.min, displayParams.randomRotateRange.max), Space.Self);
        m_AnimTransform = animTransform;
        referenceW2L = animTransform.worldToLocalMatrix;
        referenceL2W = animTransform.localToWorldMatrix;

        // The target is expressed relative to the start, which is the local origin.
        Vector3 targetLocalPos = referenceW2L.MultiplyPoint3x4(targetPos);
        endPosX = targetLocalPos.x;
        endPosY = targetLocalPos.y;
        endPosZ = targetLocalPos.z;
        timer = 0f;
    }

    public bool Update()
    {
        Vector3 localPos = Vector3.zero;
        timer += Time.deltaTime;
        // The fraction is not clamped here; Mathf.Lerp clamps it below, but the curve sees the raw
        // value.
        float fraction = timer / displayParams.costDuration;
        localPos.x = Mathf.Lerp(0, endPosX, fraction);
        localPos.z = Mathf.Lerp(0, endPosZ, fraction);
        // The curve adds a height offset on top of the target height. For example, at fraction 0.5
        // with endY 2 and a curve value of 1, the target is 3 and y becomes 1.5.
        float targetPosY = endPosY + displayParams.yCurve.Evaluate(fraction);
        localPos.y = Mathf.Lerp(0, targetPosY, fraction);

        Vector3 position = referenceL2W.MultiplyPoint3x4(localPos);
        m_AnimTransform.position = position;
        m_AnimTransform.localRotation *= Quaternion.Euler(displayParams.xRotateSpeed * Time.deltaTime, 0, 0);

        // This becomes true one frame after the end is reached, once timer passes costDuration.
        return fraction > 1f;
    }
}
