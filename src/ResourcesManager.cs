/*
 * Loads an asset from the AssetBundle registered under the type key and, when none is registered,
 * falls back to Resources.Load by name. Bundles live in a static dictionary shared by every
 * caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 本地资源管理子系统
/// </summary>
public class ResourcesManager : Singleton<ResourcesManager>
{
    static Dictionary<string, AssetBundle> mAssetBundles = new Dictionary<string, AssetBundle>();
   

    public static void OnAssetBundle(string name, AssetBundle assetBundle)
    {
        // Registering the same name again replaces the earlier bundle.
        mAssetBundles[name] = assetBundle;
    }

    public static T Load<T>(string type, string name) where T : UnityEngine.Object
    {
        AssetBundle assetBundle = null;
        
       if(mAssetBundles.TryGetValue(type, out assetBundle))
        {
            return (T)assetBundle.LoadAsset(name, typeof(T));
        }

       
        return Resources.Load<T>(name);
    }

    public void Clear()
    {
        Resources.UnloadUnusedAssets();
    }
}
