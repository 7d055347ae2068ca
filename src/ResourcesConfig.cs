using UnityEngine;

public class ResourcesConfig : ScriptableObject
{
    private static ResourcesConfig m_Instance;

    public static ResourcesConfig instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = Resources.Load<ResourcesConfig>("Build_Res/Configs/ResourcesConfig");
                if (!m_Instance)
                {
                    Debug.LogError("Assets/Resources/Build_Res/Configs/ResourcesConfig.asset 不存在");
                }
            }
            return m_Instance;
        }
    }

    public LoadMode loadMode;
}
