/*
 * Holds text and sprite references for a resource-cost label, and can turn the node to face the
 * same way as the main camera.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// 资源消耗的飘带节点
/// </summary>
public class ResCostGUIMono : MonoBehaviour
{
    /// <summary>
    /// Unity's TextMesh, not the TextMeshPro type imported above.
    /// </summary>
    public TextMesh text;
    public SpriteRenderer spriteRenderer;

    public void Refresh(int resId, int curNum, int needNum)
    {

    }

    private void UpdateRotate()
    {
        transform.forward = Camera.main.transform.forward;
    }
}
