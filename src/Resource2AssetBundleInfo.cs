/*
 * Parallel lists where resAssetPaths[i] maps to abAssetInfos[i], filled from JSON.
 */
using System.Collections.Generic;

public class Resource2AssetBundleInfo
{
	public List<string> resAssetPaths = new List<string>();

	public List<AssetBundleAssetInfo> abAssetInfos = new List<AssetBundleAssetInfo>();
}
