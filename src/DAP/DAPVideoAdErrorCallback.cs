/*
 * Video error callback signatures carrying an integer code, public and internal.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPVideoAdErrorCallback(int errorCode);
	internal delegate void DAPVideoAdErrorExternalCallback (int errorCode);
}
