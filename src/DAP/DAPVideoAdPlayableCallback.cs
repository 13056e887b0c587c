/*
 * Parameterless callback signatures signalling a video ad is playable, public and internal.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPVideoAdPlayableCallback();
	internal delegate void DAPVideoAdPlayableExternalCallback ();
}
