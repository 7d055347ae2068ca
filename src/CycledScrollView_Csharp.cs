using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class CycledItemWnd<TMono> where TMono:MonoBehaviour
{
    public int idx { get; set; }

    public TMono wnd { get; set; }

    public abstract void InitWnd();

    public abstract void Refresh();
}

public abstract class CycledScrollView_Csharp<TMono,TWnd> : MonoBehaviour 
                                                 where TMono:MonoBehaviour
                                                 where TWnd:CycledItemWnd<TMono>,new()
{   
    public ScrollRect scrollRect;
    public RectTransform viewRect;
    public RectTransform content;
    public TMono itemTemplate;

    public RectOffset padding;
    public Vector2 space;

    public int perLineCount;
    public bool updateBuild;

    private float viewWidth;
    private float viewHeight;
    private float itemWidth;
    private float itemHeight;

    private int itemSum;
    private List<CellInfo> m_Cells;

    private Action<GameObject, int, int> onRefreshItem;

    public void AddRefreshItemListener(Action<GameObject,int,int> action)
    {
        onRefreshItem = action;
    }
    
    private void Test()
    {
        Init();
        Build();
        UpdateContentSize();
        Refresh();
    }

    public void Init()
    {
        InitPool();

        m_Cells = new List<CellInfo>();

        viewWidth = viewRect.rect.width;
        viewHeight = viewRect.rect.height;

        RectTransform rt = itemTemplate.transform as RectTransform;
        itemWidth = rt.rect.width;
        itemHeight = rt.rect.height;

        CheckAchor(content);
        CheckAchor(rt);
        CheckPivot(content);
        CheckPivot(rt);

        itemTemplate?.gameObject.SetActive(false);
    }

    public void Clear()
    {
        for (int i = 0; i < m_Cells.Count; i++)
        {
            var cell = m_Cells[i];
            if (cell.itemWnd != null)
            {
                PushbackItem(cell.itemWnd);
                cell.itemWnd = null;
            }
            ObjectPoolInstance<CellInfo>.Release(cell);
        }
        m_Cells.Clear();
    }

    public int currentHead;
    public int currentEnd;
    public int lastHead = -1;
    public int lastEnd = -1;

    public void AddModule(int num)
    {
        currentHead = -1;
        currentEnd = -1;
        lastHead = -1;
        lastEnd = -1;
        itemSum = num;

        Clear();
        
        for (int i = 0; i < num; i++)
        {
            var cell = ObjectPoolInstance<CellInfo>.Get();
            m_Cells.Add(cell);
        }
    }

    public void Build()
    {
        //计算item坐标
        if (perLineCount > 1)
        {
            space.x = (viewWidth - padding.left - padding.right - itemWidth * perLineCount) / (perLineCount - 1);
        }
        float offsetY = padding.top;
        var list = m_Cells;
        int length = list.Count;
        for (int i = 0; i < length; i++)
        {
            var cell = list[i];
            cell.idx = i;
            int line = i / perLineCount;
            float offY = offsetY + line * (itemHeight + space.y);
            cell.pos.y = -offY;
            int offX = i % perLineCount;
            cell.pos.x = padding.left + offX * (itemWidth + space.x);
        }
    }

    public void UpdateContentSize()
    {
        float width = viewWidth;
        int cellNum = m_Cells.Count;

        int line = 0;
        if (cellNum % perLineCount > 0)
        {
            line = cellNum / perLineCount + 1;
        }
        else
        {
            line = cellNum / perLineCount;
        }

        float height = line * (itemHeight + space.y) -
            (line > 0 ? space.y : 0) + padding.top + padding.bottom;
        content.sizeDelta = new Vector2(width, height);
    }

    public bool updateRefresh = true;
    public bool refreshData = true;

    public void Refresh()
    {
        //计算当前显示的首尾位置
        float offY = content.anchoredPosition.y;
        if (content.sizeDelta.y <= viewHeight)
        {
            //对于少的情况优先处理
            currentHead = 0;
            currentEnd = m_Cells.Count - 1;
            RefreshRange(currentHead, currentEnd);
            return;
        }

        float lineCount = (offY - padding.top) / (itemHeight + space.y);
        int front = (int)lineCount;
        float remainder = lineCount - front;
        float diff = itemHeight / (itemHeight + space.y);
        if (remainder < diff)
        {
            currentHead = front * perLineCount;
        }
        else
        {
            currentHead = front * perLineCount + perLineCount;
        }
        currentHead = itemSum > 0 ? Mathf.Max(0, currentHead) : -1;
        currentHead = Mathf.Min(currentHead, itemSum - 1);

        float bottom = offY + viewHeight - padding.top;
        currentEnd = Mathf.CeilToInt(bottom / (itemHeight + space.y)) * perLineCount - 1;
        currentEnd = Mathf.Min(currentEnd, itemSum - 1);

        var disjointRange = GetDisjointRange(currentHead,currentEnd, lastHead, lastEnd);

        for (int i = 0; i < disjointRange.Count; i++)
        {
            var range = disjointRange[i];
            if (range.start >= 0 && range.end >= 0)
            {
                RefreshRange(range.start, range.end);
            }   
        }

        lastHead = currentHead;
        lastEnd = currentEnd;
    }

    private void RefreshRange(int start,int end)
    {
        end++;
        var list = m_Cells;
        for (int i = start; i < end; i++)
        {
            var cell = list[i];
            if (IsOutRange(cell.pos.y))
            {
                PushbackItem(cell.itemWnd);
                cell.itemWnd = null;
            }
            else
            {
                if(cell.itemWnd == null)
                {
                    cell.itemWnd = PopItem();
                    cell.itemWnd.wnd.transform.localPosition = cell.pos;
                    cell.itemWnd.idx = cell.idx;
                    cell.itemWnd.Refresh();
                }
                else
                {
                    cell.itemWnd.wnd.transform.localPosition = cell.pos;
                }
            }
        }
    }

    public void RefreshItem(int idx)
    {
        var list = m_Cells;
        if(idx > -1 && idx < list.Count)
        {
            var cell = list[idx];
            if (!IsOutRange(cell.pos.y))
            {
                cell.itemWnd.Refresh();
            }
        }
    }

    public void MoveTop()
    {
        if (scrollRect)
        {
            scrollRect.verticalNormalizedPosition = 1;
        }
    }

    public void MoveTo(int idx)
    {
        var list = m_Cells;
        if (idx > -1 && idx < list.Count)
        {
            var cell = list[idx];
            scrollRect.verticalNormalizedPosition =
                1 + cell.pos.y / content.sizeDelta.y;
        } 
    }

    public float moveSpeed = 1.0f;

    public void Move(int idx)
    {
        var list = m_Cells;
        if (idx > -1 && idx < list.Count)
        {
            var cell = list[idx];
            startNormalPos = scrollRect.verticalNormalizedPosition;
            endNormalPos =
                1 + cell.pos.y / content.sizeDelta.y;
            moveTimer = 0;
            moveToggle = true;
            moveDuration = Mathf.Abs(endNormalPos - startNormalPos) / moveSpeed;
            scrollRect.vertical = false;
        }
    }

    private bool moveToggle;
    private float moveTimer;
    private float startNormalPos;
    private float endNormalPos;
    private float moveDuration;

    private void MoveUpdate()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            MoveTo(9999);
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            Move(0);
        }
        if (moveToggle)
        {
            moveTimer += Time.deltaTime;
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(startNormalPos,
                endNormalPos, moveTimer / moveDuration);
            if(moveTimer > moveDuration)
            {
                moveToggle = false;
                scrollRect.vertical = true;
            }
        }
    }

    private void Update()
    {
        if (updateBuild)
        {
            Build();
            UpdateContentSize();
        }
        if (updateRefresh)
        {
            Refresh();
        }
        MoveUpdate();
    }

    private bool IsOutRange(float pos)
    {
        float offY = content.anchoredPosition.y;

        float newPos = pos + offY;
        return (pos - itemHeight + offY > 0) || (newPos < -viewHeight);
    }

    //----------------------类中类--------------------/

    public class CellInfo
    {
        public int idx;
        public Vector2 pos;
        public TWnd itemWnd;
        public override string ToString()
        {
            return string.Format("idx:{0} pos:{1} item:{2}", idx, pos,itemWnd.wnd.name);
        }
    }
    //--------------- 池 ----------------/

    private List<TWnd> m_ItemPool;
    private HashSet<int> m_ItemPoolMap;

    private void CheckPivot(RectTransform rt)
    {
        rt.pivot = new Vector2(0, 1);
    }

    private void CheckAchor(RectTransform rt)
    {
        rt.anchorMin = new Vector2(0, 1);
        rt.anchorMax = new Vector2(0, 1);
    }

    public void InitPool()
    {
        m_ItemPool = new List<TWnd>();
        m_ItemPoolMap = new HashSet<int>();
    }

    public TWnd PopItem()
    {
        TWnd itemWnd = null;
        if (m_ItemPool.Count > 0)
        {
            itemWnd = m_ItemPool[m_ItemPool.Count - 1];

            m_ItemPool.RemoveAt(m_ItemPool.Count - 1);
            m_ItemPoolMap.Remove(itemWnd.wnd.GetInstanceID());
        }
        else
        {
            var go = GameObject.Instantiate(itemTemplate, content);
            go.gameObject.SetActive(true);
            itemWnd = new TWnd();
            itemWnd.wnd = go;
            itemWnd.InitWnd();
        }
        itemWnd.wnd.transform.localScale = Vector3.one;
        return itemWnd;
    }

    public void PushbackItem(TWnd itemWnd)
    {
        if (itemWnd == null)
            return;
        if (m_ItemPoolMap.Contains(itemWnd.wnd.GetInstanceID()))
        {
            UnityEngine.Debug.LogError("池里已存在该物体:");
            return;
        }
        itemWnd.wnd.transform.localScale = Vector3.zero;
        m_ItemPoolMap.Add(itemWnd.wnd.GetInstanceID());
        m_ItemPool.Add(itemWnd);
    }

    public struct Range
    {
        public int start;
        public int end;

        public Range(int start, int end)
        {
            this.start = start;
            this.end = end;
        }
    }

    private static List<Range> result = new List<Range>();

    public static List<Range> GetDisjointRange(int aStart,int aEnd,int bStart,int bEnd)
    {
        result.Clear();

        if(aStart > aEnd)
        {
            Debug.LogErrorFormat("error idx: aStart[{0}] aEnd[{1}]", aStart, aEnd);
            return result;
        }
        if(bStart > bEnd)
        {
            Debug.LogErrorFormat("error idx: bStart[{0}] bEnd[{1}]", bStart, bEnd);
            return result;
        }

        if (aStart == bStart)
        {
            if(aEnd > bEnd)
            {
                result.Add(new Range(bEnd + 1, aEnd));
            }else if(aEnd < bEnd)
            {
                result.Add(new Range(aEnd + 1, bEnd));
            }
        }
        else if(aStart > bStart)
        {
            if(aStart > bEnd)
            {
                result.Add(new Range(aStart, aEnd));
                result.Add(new Range(bStart, bEnd));
            }
            else if(aStart < bEnd)
            {
                if (aEnd == bEnd)
                {
                    result.Add(new Range(bStart, aStart - 1));
                }
                else
                {
                    result.Add(new Range(bStart, aStart - 1));
                    result.Add(new Range(bEnd + 1, aEnd));
                }
            }
            else
            {
                result.Add(new Range(bStart, aStart - 1));
                result.Add(new Range(aStart + 1, aEnd));
            }
        }
        else if(aStart < bStart)
        {
            if(aEnd < bStart)
            {
                result.Add(new Range(aStart, aEnd));
                result.Add(new Range(bStart, bEnd));
            }
            else if(aEnd > bStart)
            {
                if(aEnd == bEnd)
                {
                    result.Add(new Range(aStart, bStart - 1));
                }
                else
                {
                    result.Add(new Range(aStart, bStart - 1));
                    result.Add(new Range(aEnd + 1, bEnd));
                }
            }
            else
            {
                result.Add(new Range(aStart, aEnd - 1));
                result.Add(new Range(bStart + 1, bEnd));
            }
        }
        return result;
    }
}
