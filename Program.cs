using System;
using cn.sharesdk.unity3d;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part, building the start scene and handing standard input to
/// the player loop of the engine stand-in.
/// </summary>
public static class Program
{
    public static void Main()
    {
        BuildScene();
        Player.Run(Console.In);
    }

    /// <summary>
    /// The start scene's objects, in order (shared/DESIGN.md, The start scene).
    /// </summary>
    public static void BuildScene()
    {
        GameObject windowRoot = new GameObject("WindowRoot");
        GameObject ui = new GameObject("UI");
        ui.transform.parent = windowRoot.transform;
        windowRoot.AddComponent<WindowRoot>().UI = ui;
        Player.uiRoot = ui;

        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("CubeParent");

        SpawnPool pool = new GameObject("PoolEffect").AddComponent<SpawnPool>();
        foreach (string prefab in new[] { "BoxCube", "Box_White", "Box_Particles_NL" })
        {
            pool.CreatePrefabPool(new PrefabPool(Resources.Load<GameObject>(prefab).transform));
        }

        new GameObject("OutLog").AddComponent<OutLog>();
        new GameObject("BaiduCBMessage").AddComponent<BaiduCBMessage>();

        GameObject main = new GameObject("MainScript");
        main.AddComponent<AudioSource>();
        main.AddComponent<ShareSDK>();
        main.AddComponent<MainScript>();
        main.AddComponent<AnalyticsEntry>();
    }
}
