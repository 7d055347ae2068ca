/*
 * Holds the navigation history of screen names as a stack, with the current screen on top. It
 * offers three ways to add a name without duplicating it: jump back to it, move it to the top, or
 * move it to the bottom. Peek returns an empty string on an empty stack, which callers treat as no
 * screen.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 界面上下文类
/// </summary>
public sealed class UIContext : IUIContext
{
    private Stack<string> _m_stack = new Stack<string>();

    public string Pop()
    {
        // Pop throws on an empty stack.
        return _m_stack.Pop();
    }

    /// <summary>
    /// 压入
    /// </summary>
    public void Push(string _uiName)
    {
        if (string.IsNullOrEmpty(_uiName))
        {
            return;
        }
        if (!_m_stack.Contains(_uiName))
        {
            _m_stack.Push(_uiName);
        }
        else
        {
            // An existing name is not pushed again; everything above it is popped so it becomes
            // the top. Example: A, B, C with C on top, then Push A leaves only A.
            while (_m_stack.Count > 0)
            {
                if (string.Compare(_m_stack.Peek(), _uiName, true) == 0)
                {
                    break;
                }
                Pop();
            }
        }
    }

    /// <summary>
    /// 压入调整
    /// </summary>
    public void AdjustablePush(string _uiName)
    {
        if (string.IsNullOrEmpty(_uiName))
        {
            return;
        }
        if (!_m_stack.Contains(_uiName))
        {
            _m_stack.Push(_uiName);
        }
        else
        {
            // Stack enumeration runs top to bottom, so pushing the filtered list back in reverse
            // restores the old order before the name goes on top. Example: bottom A, B, C, then
            // AdjustablePush A gives bottom B, C, A.
            List<string> _list = ListPool<string>.Get();
            foreach (var name in _m_stack)
            {
                if (string.Compare(name, _uiName, true) != 0)
                {
                    _list.Add(name);
                }
            }
            _m_stack.Clear();
            //注意 翻转压入
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                _m_stack.Push(_list[i]);
            }
            _m_stack.Push(_uiName);
            ListPool<string>.Release(_list);
        }
    }

    public void PushToStackBottom(string _uiName)
    {
        if (string.IsNullOrEmpty(_uiName))
        {
            return;
        }
        // Removes any matching entry and places the name under the rest. Example: bottom A, B, C,
        // then PushToStackBottom C gives bottom C, A, B.
        List<string> _list = ListPool<string>.Get();
        foreach (var name in _m_stack)
        {
            if (string.Compare(name, _uiName, true) != 0)
            {
                _list.Add(name);
            }
        }
        _m_stack.Clear();
        _m_stack.Push(_uiName);
        for (int i = _list.Count - 1; i >= 0; i--)
        {
            _m_stack.Push(_list[i]);
        }
        ListPool<string>.Release(_list);
    }

    public string Peek()
    {
        if (_m_stack.Count == 0)
        {
            return string.Empty;
        }
        return _m_stack.Peek();
    }

    public int Count
    {
        get { return _m_stack.Count; }
    }

    public bool Contains(string _uiName)
    {
        return _m_stack.Contains(_uiName);
    }

    public IEnumerator<string> GetEnumerator
    {
        get { return _m_stack.GetEnumerator(); }
    }

    public void Clear()
    {
        _m_stack.Clear();
    }

    /// <summary>
    /// 删除指定名称的UI
    /// </summary>
    public void DeleteUINameFromContext(string _uiName)
    {
        if (!_m_stack.Contains(_uiName))
        {
            return;
        }
        List<string> _list = ListPool<string>.Get();
        foreach (var name in _m_stack)
        {
            // This comparison is case-sensitive; it removes every matching entry and keeps the
            // rest in order.
            if (string.Compare(_uiName, name) != 0)
            {
                _list.Add(name);
            }
        }
        _m_stack.Clear();
        for (int i = _list.Count - 1; i >= 0; i--)
        {
            _m_stack.Push(_list[i]);
        }
        ListPool<string>.Release(_list);
    }
}
