using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CountSlider : MonoBehaviour
{
    [System.Serializable]
    public class IntEvent : UnityEvent<int>
    {

    }

    [SerializeField]
    private List<GameObject> m_GoList;
    [SerializeField]
    [HideInInspector]
    private int m_Value;
    public IntEvent onValueChange;
    private List<Image> m_Imgs = new List<Image>();
    public Text desTxt;

    void Awake()
    {
        m_Imgs.Clear();
        for (int i = 0; i < m_GoList.Count; i++)
        {
            m_Imgs.Add(m_GoList[i].GetComponent<Image>());
        }
    }

    public void OnValueChange(int value)
    {
        
        if (m_GoList == null)
        {
            return;
        }
        if (value > m_GoList.Count || value < 0)
        {
            return;
        }
        for (int i = 0; i < m_GoList.Count; i++)
        {
            bool active = i < value;
            if (m_GoList[i])
            {
                m_GoList[i].gameObject.SetActive(active);
            }
        }
        if (onValueChange != null)
        {
            onValueChange.Invoke(this.value);
        }
    }

    public int value
    {
        get { return m_Value; }
        set
        {
            m_Value = value;
            OnValueChange(m_Value);
        }
    }

    public List<GameObject> golist
    {
        get { return m_GoList; }
    }
}
