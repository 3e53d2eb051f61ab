using System;
using System.IO;
using UnityEngine;

public class LoaderManager
{
    public static LoaderManager instance()
    {
        return Singleton<LoaderManager>.Instance;
    }

    /// <summary>
    /// Loads the info's bundle once, keeps it on the info, then calls done.
    /// </summary>
    public void loadInfo(ResourceInfo info, Action<ResourceInfo> done)
    {
        AssetBundleInfo assetBundleInfo = info as AssetBundleInfo;
        if (assetBundleInfo.assetBundle == null)
        {
            assetBundleInfo.assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, info.fileName));
        }
        done(info);
    }
}
