using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextAmend : MonoBehaviour, ITextTranslate
{
    private Text m_Label;
    public Text label
    {
        get
        {
            if (m_Label == null)
            {
                m_Label = GetComponent<Text>();
            }
            return m_Label;
        }
    }

    private string m_OriginContent;
    public int id { get; set; }

    void Awake ()
    {
        id = TextTranslateManager.instance.GetTranslateInstanceId();
        TextTranslateManager.instance.AddTextTranslate(this);
        m_OriginContent = label.text;
        Translate();
    }

    void OnDestroy()
    {
        TextTranslateManager.instance.RemoveTextTranslate(this);
    }

    public void Translate()
    {
        string translateContent = LanguageMgr.GetLanguage(m_OriginContent);
        label.text = translateContent;
    }

}
