/*
 * A ScriptableObject holding the selected language, loaded lazily from Resources. When the asset
 * is missing, the getter logs an error, returns null and tries again on the next access.
 */
using UnityEngine;

public class LanguageConfig : ScriptableObject
{
    private static LanguageConfig m_Instance;

    public static LanguageConfig instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = Resources.Load<LanguageConfig>("Build_Res/Configs/LanguageConfig");
                if (!m_Instance)
                {
                    Debug.LogError("Assets/Resources/Build_Res/Configs/LanguageConfig.asset 不存在");
                }
            }
            return m_Instance;
        }
    }
    public LanguageType languageType;
}
