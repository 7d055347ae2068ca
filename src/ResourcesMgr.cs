using System;
using UnityEngine;

public class ResourcesMgr
{
    public static T Load<T>(string assetPath) where T : UnityEngine.Object
    {
        T t = Resources.Load<T>(assetPath);
        if (t == null)
        {
            Debug.LogErrorFormat("加载失败! 并没有加载到路径[{0}]的资源", assetPath);
        }

        return t;
    }

    public static void LoadAsync<T>(string assetPath, Action<T> loaded) where T : UnityEngine.Object
    {
        if (ResourcesConfig.instance.loadMode == LoadMode.Resources)
        {
            T t = Resources.Load<T>(assetPath);
            if (loaded != null)
            {
                loaded(t);
            }
        }
        else
        {
            AssetBundleMgr.instance.LoadAsset(assetPath, loaded);
        }
    }

}
