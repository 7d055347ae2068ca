/*
 * Holds the build's AssetBundleManifest so other code can ask for a bundle's dependencies.
 * Initialize must run before GetAllDependencies, because the manifest is null until then.
 */
using UnityEngine;

public class AssetBundleDependentMgr : Singleton<AssetBundleDependentMgr>
{
	private AssetBundleManifest m_Manifest;

	public void Initialize()
	{
		AssetBundle assetBundle = AssetBundle.LoadFromFile(PathUtils.ABManifestPath);
		m_Manifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
		// Passing false frees the manifest bundle but leaves the loaded manifest object usable.
		assetBundle.Unload(unloadAllLoadedObjects: false);
	}

	public string[] GetAllDependencies(string abPackageName)
	{
		// Unity's GetAllDependencies includes indirect dependencies, not only direct ones.
		return m_Manifest.GetAllDependencies(abPackageName);
	}

	private void LogDepInfos()
	{
		string[] allAssetBundles = m_Manifest.GetAllAssetBundles();
		PathUtils.LogAll("all ab:", allAssetBundles);
		for (int i = 0; i < allAssetBundles.Length; i++)
		{
			string[] allDependencies = m_Manifest.GetAllDependencies(allAssetBundles[i]);
			PathUtils.LogAll($"[{allAssetBundles[i]}]的所有依赖:", allDependencies);
		}
	}
}
