using System;

/// <summary>
/// One lazily created instance per type; the constructor may be non-public (TableManager's is
/// internal), so the instance is made through reflection.
/// </summary>
public class Singleton<T>
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return mInstance;
        }
    }
}
