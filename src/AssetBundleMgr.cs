/*
 * Maps a resource path to a bundle name and an asset name through a table read from JSON. A bundle
 * is opened from disk on first use and cached by its name, and the asset is passed to onLoaded
 * synchronously. Initialize must run first, and the dependency manager must be initialized before
 * any load that misses the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetBundleMgr : Singleton<AssetBundleMgr>
{
	private Dictionary<string, AssetBundle> m_AssetBundleCache = new Dictionary<string, AssetBundle>();

	private Dictionary<string, AssetBundleAssetInfo> m_Res2AbMap = new Dictionary<string, AssetBundleAssetInfo>();

	public void Initialize()
	{
		// The JSON holds two parallel lists, where entry i of resAssetPaths maps to entry i of
		// abAssetInfos. A repeated path makes Add throw. If the file is missing, the map stays
		// empty and every path-based load only logs an error.
		if (File.Exists(PathUtils.Resource2AssetBundleInfoFileFullName))
		{
			Resource2AssetBundleInfo resource2AssetBundleInfo = JsonUtility.FromJson<Resource2AssetBundleInfo>(File.ReadAllText(PathUtils.Resource2AssetBundleInfoFileFullName));
			for (int i = 0; i < resource2AssetBundleInfo.resAssetPaths.Count; i++)
			{
				m_Res2AbMap.Add(resource2AssetBundleInfo.resAssetPaths[i], resource2AssetBundleInfo.abAssetInfos[i]);
			}
		}
	}

	public void LoadAsset<T>(string assetResPath, Action<T> onLoaded) where T : UnityEngine.Object
	{
		if (m_Res2AbMap.ContainsKey(assetResPath))
		{
			AssetBundleAssetInfo assetBundleAssetInfo = m_Res2AbMap[assetResPath];
			if (m_AssetBundleCache.ContainsKey(assetBundleAssetInfo.assetbundleName))
			{
				T asset = m_AssetBundleCache[assetBundleAssetInfo.assetbundleName].LoadAsset<T>(assetBundleAssetInfo.assetName);
				onLoaded?.Invoke(asset);
			}
			else
			{
				LoadAsset(assetBundleAssetInfo.assetbundleName, assetBundleAssetInfo.assetName, onLoaded);
			}
		}
		else
		{
			Debug.LogErrorFormat("res2ab映射表中不存在res路径[{0}]", assetResPath);
		}
	}

	public void LoadAsset<T>(string abName, string assetName, Action<T> onLoaded) where T : UnityEngine.Object
	{
		LoadDependencies(abName);
		AssetBundle assetBundle = AssetBundle.LoadFromFile(PathUtils.ABRootDir + abName);
		// If the bundle file cannot be opened, onLoaded is not called.
		if (assetBundle != null)
		{
			// Add throws when abName is already cached. The path-based overload checks the cache
			// before calling here.
			m_AssetBundleCache.Add(abName, assetBundle);
			T asset = assetBundle.LoadAsset<T>(assetName);
			onLoaded?.Invoke(asset);
		}
	}

	private void LoadDependencies(string abName)
	{
		string[] allDependencies = Singleton<AssetBundleDependentMgr>.instance.GetAllDependencies(abName);
		if (allDependencies.Length != 0)
		{
			for (int i = 0; i < allDependencies.Length; i++)
			{
				string dependency = allDependencies[i];
				if (!m_AssetBundleCache.ContainsKey(dependency))
				{
					// Opens and caches each dependency not yet cached, then recurses into it, asking
					// the manifest again for each one.
					m_AssetBundleCache.Add(dependency, AssetBundle.LoadFromFile(PathUtils.ABRootDir + dependency));
					LoadDependencies(dependency);
				}
			}
		}
	}

	private void LogRes2ABInfo()
	{
		string info = string.Empty;
		foreach (KeyValuePair<string, AssetBundleAssetInfo> item in m_Res2AbMap)
		{
			info += $"res:[{item.Key}] -> abName:[{item.Value.assetbundleName}] assetName:[{item.Value.assetName}]\n";
		}
		Debug.Log(info);
	}
}
