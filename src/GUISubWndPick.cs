/*
 * Shows the picker's item counts as a list of rows cloned from a template, and reuses rows between
 * refreshes. Refresh grows the row pool to fit and fills one row per entry in enumeration order.
 * It then hides leftover rows and re-runs the layout, while HideAll blanks every row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUISubWndPick : UISubBase<GUISubMonoPick>
{
    /// <summary>
    /// Row pool; it only grows, and rows beyond the current entry count stay hidden.
    /// </summary>
    private List<Item> m_Items = new List<Item>();

    public GUISubWndPick(GUISubMonoPick _wnd) : base(_wnd)
    {
    }

    public override void OnHide()
    {
    }

    public override void OnInit()
    {
        // Hidden so the template never appears as a row; clones copy this inactive state until
        // Show.
        wnd.itemTemplate?.SetActive(false);
    }

    public override void OnShow()
    {
    }

    public void Refresh(PickerCore pick)
    {
        var items = pick.GetAllItem();
        // Grows only: with 2 pooled rows and 5 entries, 3 clones are instantiated under root.
        while (m_Items.Count < items.Count)
        {
            var item = new Item(Object.Instantiate(wnd.itemTemplate, wnd.root));
            m_Items.Add(item);
        }

        int index = 0;
        foreach (var pair in items)
        {
            m_Items[index].Show();
            m_Items[index].Refresh(pair.Key, pair.Value.Count);
            index++;
        }
        // With 5 rows and 3 entries, rows 3 and 4 are hidden here.
        for (; index < m_Items.Count; index++) m_Items[index].Hide();

        wnd.layout?.ReLayout();
    }

    public void HideAll()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].Hide();
        }
    }


    private class Item
    {
        Text text;
        Image icon;
        public GameObject go;

        public Item(GameObject go)
        {
            this.go = go;
            // The template must contain these child paths, or Find returns null and GetComponent
            // throws.
            text = go.transform.Find("Ico_boxNum/NumLabel").GetComponent<Text>();
            icon = go.transform.Find("Icon").GetComponent<Image>();
        }

        public void Hide()
        {
            go.SetActive(false);
        }

        public void Show()
        {
            go.SetActive(true);
        }

        public void Refresh(int itemId, int itemNum)
        {
            SpriteMgr.GetSprite(itemId, icon);
            UGUICommon.setLabelText(text, itemNum);
        }
    }
}
