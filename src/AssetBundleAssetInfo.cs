using System;

[Serializable]
public class AssetBundleAssetInfo
{
    public string assetbundleName;
    public string assetName;
}
