using System.Collections.Generic;
/// <summary>
/// 通过前置节点的类型和值 和 本身的类型和值 能确定出下一个树节点
/// </summary>
[System.Serializable]
public class TreeNode
{
    /// <summary>
    /// 前置节点
    /// </summary>
    public int pre;
    public GameObjectType type;
    public int value; 
    public List<TreeNode> nextNodes=new List<TreeNode>();
}
