using UnityEngine;

public class GUISubMonoPick : MonoBehaviour
{
    public SimpleGroupLayout layout;
    /// <summary>
    /// 挂载节点
    /// </summary>
    public Transform root;
    /// <summary>
    /// 列表项模板
    /// </summary>
    public GameObject itemTemplate;
}
