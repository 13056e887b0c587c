using UnityEngine;

/// <summary>
/// Holds the value that WindowExtensions.SetUserData stores on an object.
/// </summary>
public class UserData : MonoBehaviour
{
    public object Data;
}
