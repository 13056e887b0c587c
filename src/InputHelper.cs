using UnityEngine;

public static class InputHelper
{
    /// <summary>
    /// Drops input held over from the last scene.
    /// </summary>
    public static void Clear()
    {
        Input.ResetInputAxes();
    }
}
