using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The resource list, resources.txt: one line per resource, its id and its bundle file.
/// </summary>
public class ResourceManager
{
    private static Dictionary<string, ResourceInfo> infoDic;

    /// <summary>
    /// Null for an id the list lacks.
    /// </summary>
    public static ResourceInfo getInfoById(string id)
    {
        if (infoDic == null)
        {
            infoDic = new Dictionary<string, ResourceInfo>();
            foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "resources.txt")))
            {
                string[] fields = line.Split(' ');
                infoDic[fields[0]] = new AssetBundleInfo { id = fields[0], fileName = fields[1] };
            }
        }
        ResourceInfo info;
        infoDic.TryGetValue(id, out info);
        return info;
    }
}
