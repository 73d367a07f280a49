using System.Collections.Generic;
using UnityEngine;

public enum AssetBundleNames
{
    prefabs,
    gamedatas,
    sounds,
    textures,
}

public class AssetBundleManager
{
    private static AssetBundleManager m_Instance;

    public static AssetBundleManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AssetBundleManager();
            }
            return m_Instance;
        }
    }

    private Dictionary<AssetBundleNames, AssetBundleCreateRequest> m_Requests = new Dictionary<AssetBundleNames, AssetBundleCreateRequest>();

    /// <summary>
    /// True while any requested bundle is still loading. This is false when nothing has been
    /// requested.
    /// </summary>
    public bool IsLoadAseetBundle
    {
        get
        {
            foreach (AssetBundleCreateRequest request in m_Requests.Values)
            {
                if (!request.isDone)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Forgets earlier requests; already loaded bundles are not unloaded here.
    /// </summary>
    public void Init()
    {
        m_Requests.Clear();
    }

    public void LoadAssetBundleAsync(AssetBundleNames bundleName)
    {
        m_Requests[bundleName] = AssetBundle.LoadFromFileAsync(Application.streamingAssetsPath + "/" + bundleName);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a bundle never requested. Call it only after
    /// IsLoadAseetBundle is false.
    /// </summary>
    public T LoadAsset<T>(AssetBundleNames bundleName, string assetName) where T : Object
    {
        return m_Requests[bundleName].assetBundle.LoadAsset<T>(assetName);
    }
}
