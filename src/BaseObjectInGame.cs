/*
 * Base component that gives each spawned game object an instance id and an object type.
 */
using UnityEngine;
/// <summary>
/// 游戏中实例化对象的基类
/// </summary>
public class BaseObjectInGame:MonoBehaviour
{
    public int instanceId;
    public GameObjectType type;
}
