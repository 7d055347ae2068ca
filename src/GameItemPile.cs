/*
 * Stores items in several stack points and counts them. Join and JoinNoAnimation place the n-th
 * item at stack point (n-1) mod the number of points, at a height that rises with each item.
 * TakeOut removes the newest item and lowers that point's count. A TextMeshPro label, when set,
 * shows current/limit.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// 物品挤压成堆的显示处理和数据表现
/// </summary>
/// <remarks>
/// 考虑到调用者还需要显示特殊动画，这里不直接封死对每一个物品的层叠逻辑过程
/// </remarks>
[System.Serializable]
public class GameItemPile
{
    public Transform[] piles;
    public int limit = 10;
    [Label]
    public int currentNum;
    /// <summary>
    /// Holds how many items each stack point currently has, and so the height level the next item
    /// takes there.
    /// </summary>
    private int[] pileData;
    public List<GameItem> itemsArray;
    [SerializeField]
    private TextMeshPro m_Text;

    private bool inited;
    public void Initialize()
    {
        // Runs the setup only once; Clear resets the flag so the next use builds fresh counters.
        if (inited)
        {
            return;
        }
        inited = true;
        pileData = new int[piles.Length];
        itemsArray = new List<GameItem>();
        currentNum = 0;

        if (m_Text != null)
        {
            m_Text?.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 加入堆成，产生数字，摆放到每个堆的停靠点
    /// </summary>
    public void Join(GameItem itemGo)
    {
        Initialize();
        if (ArriveLimit())
        {
            return;
        }
        currentNum++;
        itemsArray.Add(itemGo);
        // Round-robin placement. With 3 points, items 1 to 6 go to points 0, 1, 2, 0, 1, 2.
        int pileIndex = Repeat(currentNum - 1, piles.Length);
        // The post-increment gives the level for this item. For example, the 4th item of 3 points
        // takes level 1, one itemHeight above the first.
        int curItemIndex = pileData[pileIndex]++;
        Transform parent = piles[pileIndex];
        // The offset is in the point's local space, and the item flies there over its update loop.
        itemGo.Fly2Target(parent, Vector3.up * curItemIndex * GameDisplayParams.instance.itemHeight);

        RefreshProgressLabel();
    }

    /// <summary>
    /// 加入堆成，产生数字，摆放到每个堆的停靠点,无动画
    /// </summary>
    public void JoinNoAnimation(GameItem itemGo)
    {
        Initialize();
        if (ArriveLimit())
        {
            return;
        }
        currentNum++;
        itemsArray.Add(itemGo);
        int pileIndex = Repeat(currentNum - 1, piles.Length);
        int curItemIndex = pileData[pileIndex]++;
        Transform parent = piles[pileIndex];

        // Here the offset is added in world up, not in the point's local up, before parenting.
        Vector3 upPos = parent.position;
        Vector3 addPos = Vector3.up * curItemIndex * GameDisplayParams.instance.itemHeight;
        itemGo.transform.position = upPos + addPos;
        itemGo.transform.SetParent(parent);
        itemGo.transform.localRotation = Quaternion.identity;

        RefreshProgressLabel();
    }

    /// <summary>
    /// 逻辑上移除，堆成依据逻辑线性移除
    /// </summary>
    public bool TakeOut(out GameItem item)
    {
        Initialize();
        item = null;
        // Returns false with a null item when the pile is empty.
        if (currentNum < 1)
        {
            return false;
        }
        currentNum--;
        // Last in, first out: the newest item leaves first.
        int lastIndex = itemsArray.Count - 1;
        item = itemsArray[lastIndex];
        itemsArray.RemoveAt(lastIndex);
        // Uses the decremented count, which gives the same point that Join chose for this item.
        // For example, with 4 items on 3 points the count becomes 3 and the index is 0.
        int pileIndex = Repeat(currentNum, piles.Length);
        pileData[pileIndex]--;
        RefreshProgressLabel();
        return true;
    }


    private void RefreshProgressLabel()
    {
        if (m_Text != null)
        {
            m_Text.text = string.Format("{0}/{1}", currentNum, limit);
        }
    }

    private int Repeat(int num, int total)
    {
        // piles must not be empty, or the modulo throws DivideByZeroException.
        return num % total;
    }

    public bool ArriveLimit()
    {
        return currentNum >= limit;
    }

    public void Clear()
    {
        // Returns every held item to its pool and resets the counters, so a later Join starts
        // over.
        currentNum = 0;
        pileData = null;
        inited = false;
        for (int i = 0; i < itemsArray.Count; i++)
        {
            itemsArray[i].Recycle();
        }
        itemsArray.Clear();
        RefreshProgressLabel();
    }
}
