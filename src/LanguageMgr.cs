/*
 * Text lookup for localisation: GetLanguage returns the key unchanged and ignores args, so callers
 * display the key itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 语言管理器
/// </summary>

public static class LanguageMgr
{
    /// <summary>
    /// Keys are compared using the current culture's string rules.
    /// </summary>
    private static Dictionary<string, int> s_Key2Id = new Dictionary<string, int>(StringComparer.CurrentCulture);//Key->Id，是为了支持多语言本地化

    /// <summary>
    /// 语言管理器初始化
    /// </summary>
    public static void Initialize()
    {

    }
    
    /// <summary>
    /// 获取文本
    /// </summary>
    /// <param name="key">文本Key</param>
    /// <returns>对应语言类型的文本</returns>
    public static string GetLanguage(string key, params object[] args)
    {
        return key;
    }
}
