/*
 * Null-tolerant shortcuts for updating Unity UI, TextMeshPro, renderer, slider and toggle
 * components. Every method checks its target first and silently does nothing when it is null, so
 * callers can pass references that may not be wired up. Text setters skip the write when the label
 * already shows the value, and they report false only when the label is missing. Colour setters
 * that take a string parse it as an HTML colour and leave the target unchanged when parsing fails.
 * Visibility can be switched either by activating the GameObject or by scaling it to zero while it
 * stays active.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public static class UGUICommon
{
    public static void setImg(Image _img, Sprite _sprite)
    {
        if (null != _img)
        {
            _img.sprite = _sprite;
        }
    }

    public static void setImgColor(Image img, Color color)
    {
        if (img != null)
        {
            img.color = color;
        }
    }

    public static void setImgAlpha(Image img, float alpha)
    {
        if (img != null)
        {
            // Color is a struct, so the copy is changed and written back; assigning img.color.a
            // directly would not compile.
            var color = img.color;
            color.a = alpha;
            img.color = color;
        }
    }

    internal static void setImgMat(Image img, Material mat)
    {
        if (img != null)
        {
            img.material = mat;
        }
    }


    public static void setTextColor(Text text, Color color)
    {
        if (text != null)
        {
            text.color = color;
        }
    }

    public static void setTextColor(Text text, string color)
    {
        if(text != null)
        {
            Color c = new Color();
            // Accepts forms such as "#RRGGBB", "#RRGGBBAA" or a colour name like "red". On failure
            // the text keeps its current colour.
            if(ColorUtility.TryParseHtmlString(color, out c))
            {
                text.color = c;
            }
        }
    }

    public static void SetShadowColor(Shadow shadow, string color)
    {
        if (shadow != null)
        {
            Color c = new Color();
            if (ColorUtility.TryParseHtmlString(color, out c))
            {
                shadow.effectColor = c;
            }
        }
    }

    public static void SetOutlineColor(Outline outline, string color)
    {
        if (outline != null)
        {
            Color c = new Color();
            if (ColorUtility.TryParseHtmlString(color, out c))
            {
                outline.effectColor = c;
            }
        }
    }

    public static void SetOutlineColor(Outline outline, Color color)
    {
        if (outline != null)
        {
            outline.effectColor = color;
        }
    }

    public static void SetUIMat(Graphic graphic, Material mat)
    {
        if(graphic != null)
        {
            graphic.material = mat;
        }
    }

    public static void SetMaterial(MeshRenderer _mesh,Material _material)
    {
        if (null != _mesh)
        {
            _mesh.material = _material;
        }
    }

    public static void setUIColor(Graphic graphic, Color color)
    {
        // Writes only when the colour differs, so repeated calls with the same value leave the
        // Graphic untouched.
        if (graphic != null && graphic.color != color)
        {
            graphic.color = color;
        }
    }

    public static Color getUIColor(Graphic graphic)
    {
        // White is returned when graphic is null, which cannot be told apart from a real white
        // colour.
        var color = Color.white;
        if (graphic != null)
        {
            color = graphic.color;
        }

        return color;
    }

    public static void setGameObjEnable(Component com)
    {
        setGameObjEnable(com, true);
    }

    public static void setGameObjDisable(Component com)
    {
        setGameObjEnable(com, false);
    }

    public static void setGameObjEnable(Component com, bool active)
    {
        if (com != null)
        {
            // Deactivating the GameObject hides this component together with the object's other
            // components and children, and stops their updates.
            com.gameObject.SetActive(active);
        }
    }

    public static void setGameObjEnable(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    public static void setCountSliderValue(CountSlider countSlider, int value)
    {
        if (countSlider != null)
        {
            countSlider.value = value;
        }
    }

    public static void setSliderValue(SimpleSlider simpleSlider,float value)
    {
        if (simpleSlider!=null)
        {
            simpleSlider.value = value;
        }
    }

    public static void setSliderAnmValue(SimpleSlider simpleSlider, float animValue)
    {
        if (simpleSlider != null)
        {
            simpleSlider.animationValue = animValue;
        }
    }

    public static void setSliderValueChangeEvent(SimpleSlider simpleSlider, UnityAction<float> onValueChange)
    {
        if (simpleSlider != null)
        {
            // Listeners added earlier are cleared first, so repeated calls leave exactly one
            // handler instead of stacking them.
            simpleSlider.onValueChange.RemoveAllListeners();
            simpleSlider.onValueChange.AddListener(onValueChange);
        }
    }

    public static void setSliderAnimValueChangeEvent(SimpleSlider simpleSlider, Action<float> onValueChange)
    {
        if (simpleSlider != null)
        {
            // Plain assignment replaces any earlier handler, and passing null clears it; the two
            // setters below behave the same way.
            simpleSlider.onAnimationValueChanged = onValueChange;
        }
    }

    public static void setSliderAnmCompleteEvent(SimpleSlider simpleSlider, Action onAnimComplete)
    {
        if (simpleSlider != null)
        {
            simpleSlider.onAnimationValueChangeComplate = onAnimComplete;
        }
    }

    public static void setSliderLoopOnceEvent(SimpleSlider simpleSlider, Action onLoopOnce)
    {
        if (simpleSlider != null)
        {
            simpleSlider.onLoopOnce = onLoopOnce;
        }
    }

    public static float getSliderValue(SimpleSlider simpleSlider)
    {
        if (simpleSlider != null)
        {
            return simpleSlider.value;
        }
        // A missing slider reads as 0, the same as a real zero value.
        return 0;
    }

    #region 内容长度
    public static float GetContextLength(Text _label, string _text)
    {
        if (_label == null)
        {
            Debug.LogError("label is null");
            // -1 marks a missing label so callers can tell it from a measured width.
            return -1f;
        }

        var font = _label.font;
        var size = _label.fontSize;
        font.RequestCharactersInTexture(_text, size, FontStyle.Normal);

        CharacterInfo cInfo;
        float width = 0;
        int iLength = _text.Length;
        // Width is the sum of each character's advance at the label's font size in normal style.
        // For example, advances of 10, 9 and 10 for "abc" give 29. Rich text tags and line breaks
        // are measured as ordinary characters.
        for (int i = 0; i < iLength; i++)
        {
            font.GetCharacterInfo(_text[i], out cInfo, size);
            width += cInfo.advance;
        }

        return width;
    }
    #endregion

    #region 编辑器相关
    public static bool setLabelText(Text _label, string _txt)
    {
        if (null == _label)
        {
            return false;
        }
        // Equal text is left untouched, and the method still returns true because the label
        // exists.
        if (_label.text == _txt)
        {
            return true;
        }
        _label.text = _txt;

        return true;
    }

    public static bool setLabelTextByLanguageKey(Text _label, string _languageKey, params object[] args)
    {
        // LanguageMgr.GetLanguage returns the key unchanged, so the label shows the key itself and
        // args are not applied.
        return setLabelText(_label, LanguageMgr.GetLanguage(_languageKey, args));
    }

    //索引相关
    public static bool setLabelText(Text _label, int intValue)
    {
        if (null == _label)
        {
            return false;
        }

        var strValue = intValue.ToString();
        // Comparison is by string, so a label showing "007" is rewritten to "7".
        if (_label.text == strValue)
        {
            return true;
        }

        _label.text = strValue;
        return true;
    }

    public static bool setLabelTextPro(TextMeshProUGUI _label, string _txt)
    {
        if (null == _label)
        {
            return false;
        }
        if (_label.text == _txt)
        {
            return true;
        }
        _label.text = _txt;

        return true;
    }

    public static bool setLabelTextProByLanguageKey(TextMeshProUGUI _label, string _languageKey, params object[] args)
    {
        return setLabelTextPro(_label, LanguageMgr.GetLanguage(_languageKey, args));
    }

    //索引相关
    public static bool setLabelTextPro(TextMeshProUGUI _label, int _int)
    {
        if (null == _label)
        {
            return false;
        }

        int _lableInt = 0;
        // Compares numerically: a label showing "007" parses to 7 and is left as it is when _int
        // is 7. Text that is not a number fails to parse and is replaced.
        if (int.TryParse(_label.text, out _lableInt) && _lableInt == _int)
        {
            return true;
        }

        _label.text = _int.ToString();

        return true;
    }

    public static bool setLabelTextPro(TextMeshPro _label, string _txt)
    {
        if (null == _label)
        {
            return false;
        }
        if (_label.text == _txt)
        {
            return true;
        }
        _label.text = _txt;

        return true;
    }

    //索引相关
    public static bool setLabelTextPro(TextMeshPro _label, int _int)
    {
        if (null == _label)
        {
            return false;
        }

        int _lableInt = 0;
        // Same numeric comparison as the TextMeshProUGUI overload above.
        if (int.TryParse(_label.text, out _lableInt) && _lableInt == _int)
        {
            return true;
        }

        _label.text = _int.ToString();

        return true;
    }

    public static string getLabelTextPro(TextMeshProUGUI _label)
    {
        if (null == _label)
        {
            // An empty string stands for a missing label.
            return string.Empty;
        }

        return _label.text;
    }
    #endregion
    
    #region 调整UITransform在父节点的顺序

    /// <summary>
    /// 将一个UITransform移动到最顶部，看起来是显示在最下层
    /// </summary>
    /// <param name="_com"></param>
    public static void moveTransformToFirst(Component _com)
    {
        if (null == _com)
        {
            return;
        }

        _com.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// 将一个UITransform移动到最底部，看起来是显示在最上层
    /// </summary>
    /// <param name="_com"></param>
    public static void moveTransformToLast(Component _com)
    {
        if (null == _com)
        {
            return;
        }

        _com.transform.SetAsLastSibling();
    }

    #endregion

    #region UI节点隐藏

    /// <summary>
    /// 设置一个节点Size为0来隐藏节点
    /// </summary>
    /// <param name="_uiObj"></param>
    /// <param name="_enable"></param>
    public static void SetScaleEnable(GameObject _uiObj, bool _enable)
    {
        if (null == _uiObj || null == _uiObj.transform)
        {
            return;
        }

        // Zero scale hides the node while its GameObject stays active, so its scripts keep
        // running. Showing always restores a scale of one, so any earlier custom scale is lost;
        // the two overloads below do the same.
        _uiObj.transform.localScale = _enable ? Vector3.one : Vector3.zero;
    }
    
    public static void SetScaleEnable(MaskableGraphic _uiObj, bool _enable)
    {
        if (null == _uiObj || null == _uiObj.transform)
        {
            return;
        }
        
        _uiObj.transform.localScale = _enable ? Vector3.one : Vector3.zero;
    }
    
    public static void SetScaleEnable(MonoBehaviour _uiObj, bool _enable)
    {
        if (null == _uiObj || null == _uiObj.transform)
        {
            return;
        }
        
        _uiObj.transform.localScale = _enable ? Vector3.one : Vector3.zero;
    }

    #endregion

    #region UIToggle选中选项

    /// <summary>
    /// 设置一个simpleToggle选中态
    /// </summary>
    /// <param name="toggle"></param>
    public static void SetSimpleToggleSelect(SimpleToggle toggle)
    {
        if (toggle == null)
        {
            return;
        }
        
        toggle.SetSelect();
    }

    #endregion

    #region 单纯设置Parent
    
    /// <summary>
    /// 设置某个物体的parent
    /// </summary>
    /// <param name="_obj"></param>
    /// <param name="_parent"></param>
    public static void SetParent(GameObject _obj,Transform _parent)
    {
        if (_obj == null || _obj.transform == null || _parent == null)
        {
            return;
        }
        
        // SetParent without a second argument keeps the world position, rotation and scale, and
        // recalculates the local values under the new parent.
        _obj.transform.SetParent(_parent);
    }

    #endregion
}
