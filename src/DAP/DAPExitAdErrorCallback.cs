using UnityEngine;
using UnityEngine.UI;

namespace DAP
{
    /// <summary>
    /// Receives the SDK's numeric error code.
    /// </summary>
    public delegate void DAPExitAdErrorCallback(int errorCode);
}
