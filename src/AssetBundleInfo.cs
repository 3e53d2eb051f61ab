using UnityEngine;

public class AssetBundleInfo : ResourceInfo
{
    /// <summary>
    /// Set once the bundle is loaded.
    /// </summary>
    public AssetBundle assetBundle;
}
