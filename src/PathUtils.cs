using UnityEngine;

public static class PathUtils
{
    // Assets/GameAssets/Prefabs/UI/UIRoute.prefab
    public static string GetAssetPath(string fullPath)
    {
        int index = fullPath.IndexOf("Assets");
        return ToLinuxPath(fullPath.Substring(index));
    }

    public static string ToLinuxPath(string path)
    {
        // Windows下的路径斜杠是 "\" 但Unity unity只能识别 "/"
        return path.Replace(@"\", "/");
    }

    public static string GetResourcesPath(string fullPath)
    {
        string resources = "Resources/";
        int index = fullPath.IndexOf(resources) + resources.Length;
        return ToLinuxPath(DeleteExtension(fullPath.Substring(index)));
    }

    public static string GetDirName(string path)
    {
        int index = path.LastIndexOf("/");
        return path.Substring(index + 1);
    }

    public static string DeleteExtension(string file)
    {
        int index = file.LastIndexOf(".");
        return file.Substring(0, index);
    }

    #region 资源打包固定储路径
    public static string ABRootDirName = "GameAssetBundles/";
    public static string ABRootDir = Application.streamingAssetsPath + "/";
    public static string Resource2AssetBundleInfoFileName = "Resource2AssetBundleInfo.txt";
    public static string Resource2AssetBundleInfoFileFullName = ABRootDir + Resource2AssetBundleInfoFileName;
    public static string ABManifestPath = ABRootDir + GetDirName(Application.streamingAssetsPath);
    #endregion

    public static void LogAll(string[] strs)
    {
        string resultStr = string.Empty;
        for (int i = 0; i < strs.Length; i++)
        {
            resultStr = resultStr + strs[i] + "\n";
        }
        Debug.Log(resultStr);
    }

    public static void LogAll(string prefix, string[] strs)
    {
        string resultStr = string.Empty;
        for (int i = 0; i < strs.Length; i++)
        {
            resultStr = resultStr + strs[i] + "\n";
        }
        Debug.Log(prefix + "\n" + resultStr);
    }
}
