using System.Collections.Generic;

public sealed class TextTranslateManager
{
    private Dictionary<int, ITextTranslate> m_TextTranslateMap = new Dictionary<int, ITextTranslate>();
    private static TextTranslateManager m_Instance;

    private int m_IdTemplate = 0;

    public static TextTranslateManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new TextTranslateManager();
            }
            return m_Instance;
        }
    }

    public void AddTextTranslate(ITextTranslate translate)
    {
        if (!m_TextTranslateMap.ContainsKey(translate.id))
        {
            m_TextTranslateMap.Add(translate.id, translate);
        }
    }

    public void RemoveTextTranslate(ITextTranslate translate)
    {
        if (m_TextTranslateMap.ContainsKey(translate.id))
        {
            m_TextTranslateMap.Remove(translate.id);
        }
    }


    public int GetTranslateInstanceId()
    {
        return m_IdTemplate++;
    }

    public void TranslateAll()
    {
        var itor = m_TextTranslateMap.Values.GetEnumerator();
        while (itor.MoveNext())
        {
            var item = itor.Current;
            item.Translate();
        }
    }

}
