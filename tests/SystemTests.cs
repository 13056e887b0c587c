/*
 * Checks the services the game runs on: scene loading and level types, level timing, opponents and
 * ranking, data tables and asset bundles, the on-screen log, analytics buttons, the prefab pool
 * and background music. Each test enters the main window through the Game harness, calls a service
 * directly or clicks its GUI buttons, runs frames and checks state or logged output. TableBundle
 * and DropTableBundle bracket the tests that swap in a Table bundle; their finally blocks remove
 * it so later tests read the built-in tables again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SystemTests
{
    /// <summary>
    /// Protobuf wrapper whose Items array carries the rows, used for table files and as compression
    /// input.
    /// </summary>
    [ProtoContract]
    class Rows<T>
    {
        [ProtoMember(1)] public T[] Items;
    }

    /// <summary>Writes rows as TableManager reads them into a new folder and registers it as the "Table" bundle.</summary>
    static string TableBundle<T>(params T[] rows)
    {
        string dir = Directory.CreateTempSubdirectory("bundle").FullName;
        byte[] data = Zlib.Compress(GlobalScript.Serialize(new Rows<T> { Items = rows }));
        // Each byte is XORed with 0x33 and one more 0x33 byte is appended; a compressed byte 0x41
        // becomes 0x72.
        byte[] file = data.Select(b => (byte)(b ^ 0x33)).Append((byte)0x33).ToArray();
        File.WriteAllBytes(Path.Combine(dir, typeof(T) + ".bytes"), file);
        ResourcesManager.OnAssetBundle("Table", AssetBundle.LoadFromFile(dir));
        return dir;
    }

    static void DropTableBundle(string dir)
    {
        // Removing the private dictionary entry makes loads fall back to the built-in tables, as
        // the last check of ARegisteredBundleIsTheOnlySourceOfItsType shows.
        Game.Get<Dictionary<string, AssetBundle>>(typeof(ResourcesManager), "mAssetBundles").Remove("Table");
        Directory.Delete(dir, true);
    }

    [Fact]
    public void LoadSceneBuildsEachLevelTypeBehindTheLoadingWindow()
    {
        Game.ToMainWindow();
        // 2000 maps to Login: the scene name is set at once, the level instance appears after one
        // frame and the loading window closes after the second.
        LoadingHelper.LoadScene(2000);
        Assert.True(Window<LoadingWnd>.Exist);
        Assert.Equal("Login", SceneManager.loadedScene);
        Game.Run("frames 1");
        Assert.Same(LoginLevel.Instance, BaseLevel.Instance);
        Assert.True(Window<LoadingWnd>.Exist);
        Game.Run("frames 1");
        Assert.False(Window<LoadingWnd>.Exist);

        LoadingHelper.LoadScene(3000);
        Game.Run("frames 2");
        Assert.Equal("Main", SceneManager.loadedScene);
        Assert.Same(CityLevel.Instance, BaseLevel.Instance);
        Assert.True(Window<InGameMainWnd>.Exist);

        // StartHandler is one-shot: the load calls it once and clears it, and the main window is
        // not opened while it is set.
        int started = 0;
        CityLevel.StartHandler = () => started++;
        LoadingHelper.LoadScene(3000);
        Game.Run("frames 2");
        Assert.Equal(1, started);
        Assert.Null(CityLevel.StartHandler);
        Assert.False(Window<InGameMainWnd>.Exist);

        LoadingHelper.LoadScene(4000);
        Game.Run("frames 2");
        Assert.Equal("Game", SceneManager.loadedScene);
        Assert.Same(GameLevel.Instance, BaseLevel.Instance);
        Assert.True(Window<InGameMainWnd>.Exist);

        // Clearing loadedScene first lets it show that an unknown ID loads nothing and only logs
        // an error.
        SceneManager.loadedScene = null;
        LoadingHelper.LoadScene(1234);
        Game.Run("frames 2");
        Assert.Null(SceneManager.loadedScene);
        Assert.Contains("Error: LoadingHelper: 找不到表格数据SceneAttrib[1234]", Game.Output);

        // From scene 5000 in round 1, LoadNextScene raises the round to 2 and loads Main at once;
        // the city level follows two frames later.
        SceneHelper.CurrentScene = LevelSetupManager.Instance.GetItem(5000);
        SceneHelper.Round = 1;
        LoadingHelper.LoadNextScene();
        Assert.Equal(2, SceneHelper.Round);
        Assert.Equal("Main", SceneManager.loadedScene);
        Game.Run("frames 2");
        Assert.Same(CityLevel.Instance, BaseLevel.Instance);
        Assert.DoesNotContain("Exception", Game.Output);
    }

    [Fact]
    public void LevelTimeRunsOnScaledTimeFromFightUntilWinOrLose()
    {
        Game.ToMainWindow();
        BaseLevel level = BaseLevel.Instance;
        Game.Run("frames 30");
        Assert.Equal(0f, level.LevelTime);

        level.OnFight();
        // At 60 frames per second, 60 frames add 1 second; with timeScale 0 the next 30 add
        // nothing, so the timer runs on scaled time.
        Game.Run("frames 60");
        Assert.Equal(1f, level.LevelTime, 3);
        Time.timeScale = 0;
        Game.Run("frames 30");
        Time.timeScale = 1;
        Assert.Equal(1f, level.LevelTime, 3);

        // Time still counts after OnComplete: 30 frames take it from 1 to 1.5.
        level.OnComplete();
        Game.Run("frames 30");
        Assert.True(level.Complete);
        Assert.Equal(1.5f, level.LevelTime, 3);

        // OnWin stops the timer, OnFight restarts it from 1.5, and OnLose stops it again at 2.
        level.OnWin();
        Game.Run("frames 30");
        Assert.Equal(1.5f, level.LevelTime, 3);
        level.OnFight();
        Game.Run("frames 30");
        level.OnLose();
        Game.Run("frames 30");
        Assert.Equal(2f, level.LevelTime, 3);
    }

    [Fact]
    public void SetDifficultyBuildsOpponentsAndRankingSortsByTimeThenPoints()
    {
        Game.ToMainWindow();
        // Simple at level 1 builds two opponents with role 1000 at levels 1 and 2, each with a
        // random-table name, one of two icons and one equipped item.
        Assert.True(SceneHelper.SetDifficulty((int)EGameDifficulty.Simple, 1));
        var ais = SceneHelper.PlayerDataList;
        Assert.Equal(new[] { 1000, 1000 }, ais.Select(p => p.UserAttrib.Role));
        Assert.Equal(new[] { 1, 2 }, ais.Select(p => p.UserAttrib.Level));
        var names = RandomNameManager.Instance.GetAllItem().Select(n => n.Name);
        foreach (var ai in ais)
        {
            Assert.Contains(ai.UserAttrib.Name, names);
            Assert.Contains(ai.UserAttrib.Icon, new[] { "ai_1", "ai_2" });
            Item item = Assert.Single(ai.Packages.BackPack.Items.Values);
            Assert.Contains(item.Base, new[] { 2001, 2002 });
            Assert.Equal(1, item.Attrib.Equiped);
        }
        Assert.NotEqual(ais[0].UserAttrib.ID, ais[1].UserAttrib.ID);

        // Level 99 fails and leaves no opponents; Common succeeds but adds none while still
        // storing the difficulty.
        Assert.False(SceneHelper.SetDifficulty((int)EGameDifficulty.Simple, 99));
        Assert.Empty(SceneHelper.PlayerDataList);
        Assert.True(SceneHelper.SetDifficulty((int)EGameDifficulty.Common, 1));
        Assert.Empty(SceneHelper.PlayerDataList);
        Assert.Equal((int)EGameDifficulty.Common, SceneHelper.Difficulty);

        // Racer puts the tested time at Times[1], the entry read when Round is 2.
        ScenePlayerData Racer(int time, int point) => new ScenePlayerData { Times = new[] { 5, time }, Point = point };
        SceneHelper.Map.Clear();
        SceneHelper.Map.AddRange(new[] { Racer(300, 1), Racer(-1, 9), Racer(100, 2), Racer(0, 3) });
        SceneHelper.Round = 2;
        // Positive times sort ascending at the front, 100 then 300; the entries with -1 and 0
        // follow in either order.
        Assert.True(SceneHelper.SortData());
        Assert.Equal(new[] { 100, 300 }, SceneHelper.Map.Take(2).Select(m => m.Times[1]));
        Assert.All(SceneHelper.Map.Skip(2), m => Assert.True(m.Times[1] <= 0));

        // SortLastData leaves round 1 in place; in round 2 with scene 5000 it orders by points
        // descending, giving 9, 3, 2, 1.
        SceneHelper.CurrentScene = LevelSetupManager.Instance.GetItem(5000);
        var order = SceneHelper.Map.ToList();
        SceneHelper.Round = 1;
        SceneHelper.SortLastData();
        Assert.Equal(order, SceneHelper.Map);
        SceneHelper.Round = 2;
        SceneHelper.SortLastData();
        Assert.Equal(new[] { 9, 3, 2, 1 }, SceneHelper.Map.Select(m => m.Point));
    }

    [Fact]
    public void TablesLoadAndAnswerKeyRanges()
    {
        Game.ToMainWindow();
        Assert.Equal("Game", LevelSetupManager.Instance.GetItem(4000).Scene);
        Assert.Null(LevelSetupManager.Instance.GetItem(4001));
        Assert.Equal(new[] { 1, 2 }, DefaultPlayerEquipManager.Instance.GetItems(1000).Select(e => e.Index));
        // Key 1000 returns its rows, while the neighbouring keys 999 and 1001 return none.
        Assert.Equal(new[] { 1, 2 }, PlayerAttribManager.Instance.GetItems(1000).Select(a => a.Level));
        Assert.Equal(0, PlayerAttribManager.Instance.GetItems(999).Count);
        Assert.Equal(0, PlayerAttribManager.Instance.GetItems(1001).Count);

        int visited = 0;
        // ForEach stops when the callback returns false: the first call makes visited 1 and
        // returns 1 < 1, which is false, so only one row is visited.
        DefaultPlayerEquipManager.Instance.ForEach(1000, e => ++visited < 1);
        Assert.Equal(1, visited);

        // 5000 consecutive ints compress smaller, and decompressing gives the serialized bytes
        // back unchanged.
        byte[] data = GlobalScript.Serialize(new Rows<int> { Items = Enumerable.Range(0, 5000).ToArray() });
        byte[] packed = Zlib.Compress(data);
        Assert.True(packed.Length < data.Length);
        Assert.Equal(data, Zlib.DeCompress(packed));

        // Two rows share ID 1; the later one, "last", replaces the first and a duplicate-key error
        // is logged.
        string dir = TableBundle(new LoadingTips { ID = 1, Tips = "first" }, new LoadingTips { ID = 2, Tips = "two" }, new LoadingTips { ID = 1, Tips = "last" });
        try
        {
            Assert.Equal("last", LoadingTipsManager.Instance.GetItem(1).Tips);
            Assert.Equal("two", LoadingTipsManager.Instance.GetItem(2).Tips);
            Assert.Contains("Error: TableManager: 存在重复Key表格数据[LoadingTips] ID[2]", Game.Output);
        }
        finally { DropTableBundle(dir); }
    }

    [Fact]
    public void ARegisteredBundleIsTheOnlySourceOfItsType()
    {
        Game.ToMainWindow();
        string dir = TableBundle(new SkillBase { ID = 7, Name = "Dash", Time = 3 });
        try
        {
            Assert.Equal("Dash", SkillBaseManager.Instance.GetItem(7).Name);
            // While the Table bundle is registered, Table loads come only from it, so LevelSetup
            // is missing there while the Window source still has it.
            Assert.Null(ResourcesManager.Load<TextAsset>("Table", "LevelSetup"));
            Assert.NotNull(ResourcesManager.Load<TextAsset>("Window", "LevelSetup"));
        }
        finally { DropTableBundle(dir); }
        Assert.NotNull(ResourcesManager.Load<TextAsset>("Table", "LevelSetup"));
    }

    [Fact]
    public void OutLogCollectsLogsAndItsButtonsWork()
    {
        Game.ToMainWindow();
        var normal = Game.Get<List<string>>(typeof(OutLog), "normal");
        var warning = Game.Get<List<string>>(typeof(OutLog), "warning");
        var error = Game.Get<List<string>>(typeof(OutLog), "error");
        Debug.LogWarning("careful");
        Debug.LogError("broken");
        Debug.LogException(new InvalidOperationException("boom"));
        Assert.Contains("careful", warning);
        Assert.Contains("broken", error);
        Assert.Contains(error, e => e.StartsWith("InvalidOperationException: boom"));
        // After 500 logs the normal list holds 401 entries, n300 at index 1 and n499 at index 399,
        // so earlier logs were dropped; mWriteTxt holds the same number.
        for (int i = 0; i < 500; i++) Debug.Log("n" + i);
        Assert.Equal(401, normal.Count);
        Assert.Equal("n300", normal[1]);
        Assert.Equal("n499", normal[399]);
        Assert.Equal(401, Game.Get<List<string>>(typeof(OutLog), "mWriteTxt").Count);

        // Nine switch clicks leave the log hidden and the tenth shows it; Close hides it and
        // resets clickAmount to 0.
        for (int i = 0; i < 9; i++) OutLog.OnClickSwitch();
        Assert.False(OutLog.showlog);
        OutLog.OnClickSwitch();
        Assert.True(OutLog.showlog);
        Game.Run("gui Close", "frames 1");
        Assert.False(OutLog.showlog);
        Assert.Equal(0, Game.Get<int>(typeof(OutLog), "clickAmount"));

        Game.Run("gui O", "frames 1");
        Assert.True(OutLog.showlog);
        Game.Run("gui X", "frames 1");
        Assert.False(OutLog.showlog);
        // Clear under the Warning tab empties only the warning list.
        Game.Run("gui O", "frames 1", "gui Warning", "frames 1", "gui Clear", "frames 1");
        Assert.Empty(warning);
        Assert.NotEmpty(error);
        Assert.NotEmpty(normal);

        // Clear All Local Data does nothing until Config is clicked; after that it deletes the
        // debug key, which then reads as the default 0.
        PlayerPrefs.SetInt("debug", 1);
        Game.Run("gui Clear All Local Data", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("debug"));
        Game.Run("gui Config", "frames 1", "gui Clear All Local Data", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("debug"));

        // After the video ad is disposed, OneSDK then LoadVideo make it playable again, and the
        // ADVideo and ADIntersticial buttons log their plays.
        BaiduGameSDK.videoAd.Dispose();
        Game.Run("gui OneSDK", "frames 1", "gui LoadVideo", "frames 1");
        Assert.True(BaiduGameSDK.videoAd.IsAdPlayable());
        Game.Run("gui ADVideo", "frames 1");
        Assert.Contains("DAP: video 157688 played (blank)", Game.Output);
        Game.Run("gui ADIntersticial", "frames 1");
        Assert.Contains("DAP: interstitial 157686 shown (blank)", Game.Output);
    }

    [Fact]
    public void AnalyticsEntryStartsUmengAndItsButtonsLoadScenes()
    {
        Game.ToMainWindow();
        // Carriage returns are removed so the two start lines match whatever the line ending.
        Assert.Contains("Umeng.Analytics.Start\nUmeng.Analytics.SetLogEnabled(True)", Game.Output.Replace("\r", ""));
        foreach (var (button, scene) in new[] { ("Dplus", "Dplus"), ("back", "UmengDemo"), ("Game", "Game") })
        {
            Game.Run("gui " + button, "frames 1");
            Assert.Equal(scene, SceneManager.loadedScene);
        }
    }

    [Fact]
    public void PoolSpawnsReusesDespawnedAndFallsBackWithoutThePool()
    {
        Game.ToMainWindow();
        Transform pool = GameObject.Find("PoolEffect").transform;
        // Spawning places the prefab active at the given position; despawning deactivates it under
        // the pool, and the next spawn of that name returns the same instance.
        Transform box = PoolPrefabHelper.SpawnPrefab("Box_White", new Vector3(1, 2, 0));
        Assert.True(box.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(1, 2, 0), box.position);
        PoolPrefabHelper.DespawnPrefab(box);
        Assert.False(box.gameObject.activeSelf);
        Assert.Same(pool, box.parent);
        Assert.Same(box, PoolPrefabHelper.SpawnPrefab("Box_White", Vector3.zero));

        // A 0.5 second delayed despawn: after 20 frames, about 0.33 s, the box is still active,
        // and after 40, about 0.67 s, it is not.
        PoolPrefabHelper.DespawnPrefab(box, 0.5f);
        Game.Run("frames 20");
        Assert.True(box.gameObject.activeSelf);
        Game.Run("frames 20");
        Assert.False(box.gameObject.activeSelf);

        Assert.Null(PoolPrefabHelper.SpawnPrefab("Nothing", Vector3.zero));
        Assert.Contains("Error: [PoolEffect]找不到预设体[Nothing]", Game.Output);

        // With the pool destroyed, spawning falls back to an unparented clone with a warning, and
        // despawning destroys it; Unity's overloaded == makes the destroyed transform compare
        // equal to null.
        UnityEngine.Object.Destroy(pool.gameObject);
        Game.Run("frames 1");
        Transform loose = PoolPrefabHelper.SpawnPrefab("Box_White", new Vector3(0, 3, 0));
        Assert.Equal("Box_White(Clone)", loose.name);
        Assert.Null(loose.parent);
        Assert.Equal(new Vector3(0, 3, 0), loose.position);
        Assert.Contains("Warning: 找不到资源池[PoolEffect]", Game.Output);
        PoolPrefabHelper.DespawnPrefab(loose);
        Game.Run("frames 1");
        Assert.True(loose == null);
    }

    [Fact]
    public void BackgroundMusicPlaysAndFadesIn()
    {
        Game.ToMainWindow();
        var source = MainScript.Instance.GetComponent<AudioSource>();
        // The music starts at volume 0 and fades in: between 0.1 and 0.34 after 60 frames, still
        // under 0.35 after 118, and 0.35 after 122, so the fade takes about two seconds.
        MainScript.Instance.PlayBackgroundMusic("wow");
        Assert.Contains("AudioSource.Play: wow", Game.Output);
        Assert.Equal(0f, source.volume);
        Game.Run("frames 60");
        Assert.InRange(source.volume, 0.1f, 0.34f);
        Game.Run("frames 58");
        Assert.True(source.volume < 0.35f);
        Game.Run("frames 4");
        Assert.Equal(0.35f, source.volume, 3);

        // Counting Play entries before and after shows that an empty or unknown name plays nothing
        // and leaves the clip and volume as they were.
        int plays = Game.Output.Split("AudioSource.Play").Length;
        MainScript.Instance.PlayBackgroundMusic("");
        MainScript.Instance.PlayBackgroundMusic("nothing");
        Assert.Equal(plays, Game.Output.Split("AudioSource.Play").Length);
        Assert.Equal("wow", source.clip.name);
        Assert.Equal(0.35f, source.volume, 3);
    }
}
