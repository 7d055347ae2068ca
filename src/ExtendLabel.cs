/*
 * Sizes a text bubble to fit its content. SetContent measures the string with the Text component's
 * own generator and caps the width at m_MaxWidth. It then sizes the Text rect to that result and
 * grows the background image and this RectTransform by m_Padding around it. The content property
 * routes through SetContent, and rectTransform caches the component on first use.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背景跟随文本改变的Label
/// </summary>
public class ExtendLabel : MonoBehaviour
{
    private RectTransform m_RectTransform;
    [SerializeField]
    private Text m_Text;

    [SerializeField]
    private RectTransform m_ImgRect;

    [SerializeField, TextArea]
    private string m_Content;

    [SerializeField]
    private int m_MaxWidth = 200;

    [SerializeField]
    private int m_MaxHeight = 500;

    [SerializeField]
    private RectOffset m_Padding;

    public enum AnchorDirection
    {
        Left = 0,
        Right
    }
    [SerializeField]
    private AnchorDirection m_Direction;
    public string content
    {
        get
        {
            return m_Content;
        }
        set
        {
            SetContent(value);
        }
    }
    public RectTransform rectTransform
    {
        get
        {
            if (m_RectTransform == null)
            {
                m_RectTransform = GetComponent<RectTransform>();
            }
            return m_RectTransform;
        }
    }

    public void SetContent(string content)
    {
        m_Text.text = content;
        this.m_Content = content;
        //根据文本重新生成文字框
        var setting = m_Text.GetGenerationSettings(new Vector2(m_MaxWidth, m_MaxHeight));
        //生成文本最长的一行的宽度。单位像素
        float preferWidth = 0;
        // Generator results are in pixels; dividing by pixelsPerUnit converts them to the canvas
        // units that sizeDelta uses.
        preferWidth = m_Text.cachedTextGenerator.GetPreferredWidth(content, setting) / m_Text.pixelsPerUnit;

        //生成文本的高度
        float preferHeight = m_Text.cachedTextGenerator.GetPreferredHeight(content, setting) / m_Text.pixelsPerUnit;

        // Only the width is capped; the height is used as measured. Example: a preferred width of
        // 260 with m_MaxWidth 200 gives a 200 wide text rect.
        var width = Mathf.Min(preferWidth, m_MaxWidth);
        var height = preferHeight;

        var size = m_ImgRect.sizeDelta;
        size.x = width;
        size.y = height;

        m_Text.rectTransform.sizeDelta = size;

        // Both directions produce the same sizes. Left offsets the text by the left padding, Right
        // by the negative right padding, and both move it down by the top padding. Example: a 150
        // x 40 text with padding 10 on every side gives a 170 x 60 background and root.
        if (m_Direction == AnchorDirection.Left)
        {
            m_ImgRect.sizeDelta = new Vector2(size.x + m_Padding.horizontal, size.y + m_Padding.vertical);
            rectTransform.sizeDelta = new Vector2(size.x + m_Padding.horizontal, size.y + m_Padding.vertical);
            var pos = m_Text.rectTransform.anchoredPosition;
            pos.x = m_Padding.left;

            pos.y = -m_Padding.top;
            m_Text.rectTransform.anchoredPosition = pos;
        }
        else
        {
            m_ImgRect.sizeDelta = new Vector2(size.x + m_Padding.horizontal, size.y + m_Padding.vertical);
            rectTransform.sizeDelta = new Vector2(size.x + m_Padding.horizontal, size.y + m_Padding.vertical);
            var pos = m_Text.rectTransform.anchoredPosition;
            pos.x = -m_Padding.right;
            pos.y = -m_Padding.top;
            m_Text.rectTransform.anchoredPosition = pos;
        }

    }
}
