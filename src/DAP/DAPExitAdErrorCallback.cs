/*
 * Declares the exit-ad error callback signature carrying an integer error code.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPExitAdErrorCallback(int errorCode);
}
