/*
 * Declares the parameterless callback signature used for exit-ad bridge events.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPExitAdBridgeCallback();
}
