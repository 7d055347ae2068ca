/*
 * Logs an error naming the item-table entry for itemId when destroyed.
 */
using UnityEngine;

public class GameObjectDestroyListener : MonoBehaviour
{
    public int itemId;
    void OnDestroy()
    {
        Debug.LogErrorFormat("[{0}]被销毁了!", RefData.ItemTable.ItemsByKey(itemId).NameKey);
    }
}
