/*
 * Loads a level by id: Load looks up its LevelSetup row and starts the LoadLevelAsync coroutine.
 * That coroutine records the current scene, clears resources and input, shows the loading window,
 * loads the Unity scene asynchronously, then builds a level object chosen by the scene type. It
 * then calls BaseLevel's two loading callbacks, closes the window and removes this component.
 * LoadScene attaches the helper to MainScript's GameObject when it is missing.
 */
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections;

/// <summary>
/// 加载管理器可以自动释放加载过的所有资源
/// </summary>
public class LoadingHelper : MonoBehaviour
{
    private AsyncOperation mAsync;

    /// <summary>
    /// 加载下一关
    /// </summary>
    public static void LoadNextScene()
    {
        // Round is incremented first, so index is Round - 1: when Round becomes 1, entry 0 of
        // Scenes is loaded.
        SceneHelper.Round++;
        int index = SceneHelper.Round - 1;
        LoadScene(SceneHelper.CurrentScene.Scenes[index]);
    }

    public static void LoadScene(int id)
    {
        // Each load ends with Destroy(this), so a later load usually adds a new component here.
        LoadingHelper helper = MainScript.Instance.GetComponent<LoadingHelper>();
        if (!helper)
            helper = MainScript.Instance.gameObject.AddComponent<LoadingHelper>();
        helper.Load(id);
    }

    public void Load(int id)
    {
        var attrib = Singleton<LevelSetupManager>.Instance.GetItem(id);
        if (attrib == null)
        {
            Debug.LogErrorFormat("LoadingHelper: 找不到表格数据SceneAttrib[{0}]", id);
            return;
        }
        // The coroutine is started by name, so this string must match the LoadLevelAsync method
        // name.
        StartCoroutine("LoadLevelAsync", attrib);
    }

    IEnumerator LoadLevelAsync(LevelSetup attrib)
    {
        // The switch below reads Type from this value, so it must be set first.
        SceneHelper.CurrentScene = attrib;

        //先清空资源
        Singleton<ResourcesManager>.Instance.Clear();
        InputHelper.Clear();

        // 打开进度条界面
        Window<LoadingWnd>.CloseAll();
        Window<LoadingWnd>.Open();

        // 开始异步读取|加载场景
        mAsync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(attrib.Scene);
        Debug.LogFormat("加载场景: {0}", attrib.Scene);
        yield return mAsync;

        int delayTime = 0;
        switch ((ESceneType)SceneHelper.CurrentScene.Type)
        {
            case ESceneType.STARTUP:
                BuildStartUp();
                break;

            case ESceneType.LOGIN:
                BuildLogin();
                break;

            case ESceneType.MAIN:
                BuildMain();
                break;

            case ESceneType.INGAME:
                BuildInGame();
                break;
        }

        // OnLoadingFinished runs while the loading window is still open; OnLoadingDelayFinished
        // runs after the wait, once it is closed.
        BaseLevel.Instance.OnLoadingFinished();
        yield return new WaitForSeconds(delayTime);

        // 加载完成，关掉进度条界面
        Window<LoadingWnd>.Close();
        BaseLevel.Instance.OnLoadingDelayFinished();

        // Only this component is removed, not the GameObject it sits on.
        Destroy(this);
    }

    void BuildStartUp()
    {
    }

    void BuildLogin()
    {
        new GameObject("LoginLevel").AddComponent<LoginLevel>();
    }

    void BuildMain()
    {
        SceneHelper.Clear();

        new GameObject("CityLevel").AddComponent<CityLevel>();
    }

    void BuildInGame()
    {
        SceneHelper.Clear();

        new GameObject("GameLevel").AddComponent<GameLevel>();
    }

    void BuildOnlinePvP()
    {
    }
}
