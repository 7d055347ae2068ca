/*
 * A world-space panel that keeps one instantiated item per dictionary entry, creating items from a
 * template or destroying the newest ones to match the count.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class WGUIFoodOrder : WorldUIBase
{
    public class WGUIFoodOrderItem : MonoBehaviour
    {
        public SpriteRenderer icon;
        public TextMeshPro text;
    }

    [SerializeField] private WGUIFoodOrderItem itemTemplate;

    private List<WGUIFoodOrderItem> items;

    private void Initialize()
    {
        items = new List<WGUIFoodOrderItem>();
    }

    /// <summary>
    /// Initialize must run before Refresh, because Refresh reads the list created here; Show then
    /// registers the panel with the world UI manager.
    /// </summary>
    private void Start()
    {
        Initialize();
        Show();
    }

    /// <summary>
    /// Resizes the item list to info.Count; for example, three items and one entry destroy the last
    /// two items.
    /// </summary>
    internal void Refresh(Dictionary<int, int> info)
    {
        while (info.Count > items.Count)
        {
            items.Add(GenItem());
        }

        while (info.Count < items.Count) RecycleItem();

        foreach (KeyValuePair<int,int> kv in info)
        {
            int key = kv.Key;
            int value = kv.Value;
        }
    }

    private WGUIFoodOrderItem GenItem()
    {
        return Instantiate(itemTemplate, transform);
    }

    private void RecycleItem()
    {
        if (items.Count > 0)
        {
            Destroy(items[items.Count - 1].gameObject);
            items.RemoveAt(items.Count - 1);
        }
    }
}
