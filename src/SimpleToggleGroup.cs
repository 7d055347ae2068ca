/*
 * Keeps the toggles that registered in Awake. On Select it marks only the one whose instance ID
 * matches and clears the rest, so a toggle not in the list leaves all cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 简单Toggle分组选择
/// </summary>
public class SimpleToggleGroup : MonoBehaviour
{
    private List<SimpleToggle> toggles = new List<SimpleToggle>();
    public void Select(SimpleToggle toggle)
    {
        for(int i =0; i< toggles.Count; i++)
        {
            toggles[i].SetSelect(toggles[i].GetInstanceID() == toggle.GetInstanceID());
        }
    }

    internal void AddToggle(SimpleToggle simpleToggle)
    {
        toggles.Add(simpleToggle);
    }
}
