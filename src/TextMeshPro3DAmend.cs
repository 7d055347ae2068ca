using UnityEngine;
using TMPro;

[RequireComponent(typeof(TextMeshPro))]
public class TextMeshPro3DAmend : MonoBehaviour, ITextTranslate
{
    private TextMeshPro m_Label;
    public TextMeshPro label
    {
        get
        {
            if (m_Label == null)
            {
                m_Label = GetComponent<TextMeshPro>();
            }
            return m_Label;
        }
    }

    private string m_OriginContent;
    public int id { get; set; }

    void Awake()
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
