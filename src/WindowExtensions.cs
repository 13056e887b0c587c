/*
 * Extension helpers that attach an arbitrary object to a GameObject through a UserData component
 * and fetch a component from a child found by relative path.
 */
using UnityEngine;

public static class WindowExtensions
{
    /// <summary>
    /// 存储数据
    /// </summary>
    public static void SetUserData(this GameObject gameObject, object data)
    {
        var userData = gameObject.GetComponent<UserData>();

        if (!userData)
        {
            userData = gameObject.AddComponent<UserData>();
        }

        userData.Data = data;
    }
    
    /// <summary>
    /// 获取数据
    /// </summary>
    public static T GetUserData<T>(this GameObject gameObject)
    {
        var userData = gameObject.GetComponent<UserData>();

        // Returns default(T) when no UserData exists; a stored value of another type makes the
        // cast throw.
        return userData ? (T)userData.Data : default(T);
    }

    /// <summary>
    /// 根据路径获取组件
    /// </summary>
    public static T GetComponent<T>(this Transform transform, string path) where T : Component
    {
        var child = transform.Find(path);
        if (!child)
        {
            // A missing path yields null instead of throwing, so Awake methods get null fields for
            // absent children.
            return null;
        }
        return child.GetComponent<T>();
    }

}
