// Stand-in for the DAP (DU Ad Platform) ad SDK. No ad network is reachable here: each configured
// placement always has a blank ad at hand, and every call answers through the game's callbacks.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// The native side of the SDK: it keeps the placement ids that the config names.
    /// </summary>
    internal class DuAdBridge : IDuAdNetworkBridge, IDuVideoAdSDKBridge
    {
        internal readonly HashSet<int> placements = new HashSet<int>();

        public void Create(string configJson)
        {
            JsonData list = JsonMapper.ToObject(configJson)["placements"];
            for (int i = 0; i < list.Count; i++) placements.Add((int)list[i]["pid"]);
            Console.WriteLine("DAP: placements " + string.Join(", ", placements));
        }

        public void create(string configJson)
        {
            Console.WriteLine("DAP: video SDK created");
        }

        public void LoadNotification(int sid)
        {
            Console.WriteLine("DAP: notification " + sid);
        }
    }

    public static class DuAdNetworkForUnity
    {
        internal static DuAdBridge bridge;

        public static void InitDap(string configJson)
        {
            bridge = new DuAdBridge();
            bridge.Create(configJson);
            ((IDuVideoAdSDKBridge)bridge).create(configJson);
        }

        /// <summary>
        /// Error code for a placement the config does not name, or a call before InitDap.
        /// </summary>
        internal const int NO_PLACEMENT = 1001;
        internal const int NO_FILL = 3001;

        internal static bool Configured(int pid)
        {
            return bridge != null && bridge.placements.Contains(pid);
        }
    }

    public class InterstitialAd
    {
        readonly int pid;
        bool cached;
        public DAPInterstitialAdBridgeCallback InterstitialAdReceive, InterstitialAdPresent, InterstitialAdClicked, InterstitialAdDismissed;
        public DAPInterstitialAdErrorCallback InterstitialAdError;

        public InterstitialAd(int pid) { this.pid = pid; }

        public void RigisterGameObject(GameObject go) { }

        public void FillAd()
        {
            cached = DuAdNetworkForUnity.Configured(pid);
        }

        public void LoadAd()
        {
            if (!DuAdNetworkForUnity.Configured(pid)) { InterstitialAdError?.Invoke(DuAdNetworkForUnity.NO_PLACEMENT); return; }
            cached = true;
            InterstitialAdReceive?.Invoke();
        }

        public void ShowAd()
        {
            if (!cached) { InterstitialAdError?.Invoke(DuAdNetworkForUnity.NO_FILL); return; }
            cached = false;
            Console.WriteLine("DAP: interstitial " + pid + " shown (blank)");
            // Present and Dismissed are raised back to back within this one call, while a real
            // interstitial stays on screen until the user closes it.
            InterstitialAdPresent?.Invoke();
            InterstitialAdDismissed?.Invoke();
        }

        public void Dispose() { cached = false; }
    }

    public class VideoAd
    {
        readonly int pid;
        bool playable;
        public DAPVideoAdEndCallback VideoAdEnd;
        public DAPVideoAdErrorCallback VideoAdError;
        public DAPVideoAdPlayableCallback VideoAdPlayable;
        public DAPVideoAdStartCallback VideoAdStart;

        public VideoAd(int pid) { this.pid = pid; }

        public void RigisterGameObject(GameObject go) { }

        public bool IsAdPlayable() { return playable; }

        public void LoadAd()
        {
            if (!DuAdNetworkForUnity.Configured(pid)) { VideoAdError?.Invoke(DuAdNetworkForUnity.NO_PLACEMENT); return; }
            playable = true;
            VideoAdPlayable?.Invoke();
        }

        public void PlayAdVideo()
        {
            if (!playable) { VideoAdError?.Invoke(DuAdNetworkForUnity.NO_FILL); return; }
            playable = false;
            Console.WriteLine("DAP: video " + pid + " played (blank)");
            VideoAdStart?.Invoke();
            // Start and End are raised at once within this call, with fixed arguments, while a
            // real video ends only after it has played.
            VideoAdEnd?.Invoke(true, false);
        }

        public void Dispose() { playable = false; }
    }

    public class ExitAd
    {
        readonly int pid;
        bool cached;
        public DAPExitAdErrorCallback ExitAdError;
        public DAPExitAdBridgeCallback ExitAdReceived, ExitAdCanceled, ExitAdClicked, ExitAdDismissed, ExitAdExit, ExitAdPresent;

        public ExitAd(int pid) { this.pid = pid; }

        public void RigisterGameObject(GameObject go) { }

        public void Fill()
        {
            cached = DuAdNetworkForUnity.Configured(pid);
        }

        public void Load()
        {
            if (!DuAdNetworkForUnity.Configured(pid)) { ExitAdError?.Invoke(DuAdNetworkForUnity.NO_PLACEMENT); return; }
            cached = true;
            ExitAdReceived?.Invoke();
        }

        /// <summary>
        /// The player here always chooses to leave from the exit ad.
        /// </summary>
        public void Show()
        {
            if (!cached) { ExitAdError?.Invoke(DuAdNetworkForUnity.NO_FILL); return; }
            Console.WriteLine("DAP: exit ad " + pid + " shown (blank)");
            ExitAdPresent?.Invoke();
            ExitAdExit?.Invoke();
        }
    }
}
