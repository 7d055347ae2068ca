using UnityEngine;

/// <summary>
/// 冰柜
/// </summary>
public class IceLocker : MonoBehaviour
{
    public int foodId;
    public GameItemPile pile;
}
