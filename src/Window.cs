/*
 * Static window manager per type: each closed Window<T> holds at most one instance, loaded from a
 * Resources prefab named after T and parented under WindowRoot's UI object. Opening replaces any
 * live instance, registers it in WindowRoot.BaseWindows and calls OnWindowOpen; Close unregisters
 * it, runs OnWindowClose and then the one-shot OnClose callback.
 */
using System;
using UnityEngine;

public class Window<T> where T : BaseWindow
{
    private static T mInstance;
    /// <summary>
    /// Static per T; Open() without a handler keeps whatever callback was set before.
    /// </summary>
    public static Action OnClose;

    public static T Instance
    {
        get { return mInstance; }
    }

    public static bool Exist
    {
        get { return mInstance != null; }
    }

    public static T Open()
    {
        return OpenWindow();
    }

    public static T Open(Action handler)
    {
        OnClose = handler;
        return OpenWindow();
    }

    public static T OpenWindow()
    {
        var windowName = typeof(T).ToString();
        var window = Resources.Load<GameObject>(windowName);

        if (!window)
        {
            Debug.LogErrorFormat("Window: 找不到预设体[{0}]", windowName);
            return null;
        }

        //销毁已存在的窗口
        if (mInstance)
        {
            //移除窗口
            if (WindowRoot.Instance.BaseWindows.Contains(mInstance))
            {
                WindowRoot.Instance.BaseWindows.Remove(mInstance);
            }

            NGUITools.Destroy(mInstance.gameObject);
        }

        var windowGameObject = NGUITools.AddChild(WindowRoot.Instance.UI, window);

        if (windowGameObject == null)
        {
            return null;
        }

        // A prefab without the T component gets one added, so any prefab with the right name can
        // be opened.
        mInstance = windowGameObject.GetComponent<T>();
        if (mInstance == null)
        {
            mInstance = windowGameObject.AddComponent<T>();
        }

        //加入当前窗口
        if (!WindowRoot.Instance.BaseWindows.Contains(mInstance))
        {
            WindowRoot.Instance.BaseWindows.Add(mInstance);
        }

        mInstance.OnWindowOpen();

        return mInstance;
    }

    public static void Close()
    {
        if (mInstance == null)
            return;

        //移除当前窗口
        if (WindowRoot.Instance.BaseWindows.Contains(mInstance))
        {
            WindowRoot.Instance.BaseWindows.Remove(mInstance);
        }

        mInstance.OnWindowClose();
        // Cleared before the callback runs, so Exist reports false inside it.
        mInstance = null;

        if (OnClose != null)
        {
            OnClose();
        }

        OnClose = null;
    }

    public static void Show()
    {
        if (mInstance == null)
            return;

        NGUITools.SetActive(mInstance.gameObject, true);
    }

    public static void Hide()
    {
        if (mInstance == null)
            return;

        NGUITools.SetActive(mInstance.gameObject, false);
    }

    public static void CloseAll()
    {

        // The list is only cleared after the loop, since removing entries while iterating would
        // throw.
        foreach (var baseWindow in WindowRoot.Instance.BaseWindows)
        {
            baseWindow.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
            NGUITools.Destroy(baseWindow.gameObject);
        }
        WindowRoot.Instance.BaseWindows.Clear();
    }

    public static void ResourcesAll()
    {
        foreach (var baseWindow in WindowRoot.Instance.BaseWindows)
        {
            // Windows whose ResourcesWnd is false return at once in the base method.
            baseWindow.OnWindowResources();
        }
    }

}
