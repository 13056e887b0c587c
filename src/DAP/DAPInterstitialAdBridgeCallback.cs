/*
 * Parameterless interstitial callback signatures: a public one and an internal one.
 */
using UnityEngine;

namespace DAP
{
    public delegate void DAPInterstitialAdBridgeCallback();
	internal delegate void DAPInterstitialAdBridgeExternalCallback ();
}
