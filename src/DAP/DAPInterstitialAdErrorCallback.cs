/*
 * Interstitial error callback signatures with an integer code, public and internal.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPInterstitialAdErrorCallback(int errorCode);
	internal delegate void DAPInterstitialAdBridgeErrorExternalCallback (int errorCode);
}
