// Stand-in for the Heyzap mediation SDK: fetched tags are available; shows print and report to the display listener at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Debug.Log("Heyzap: Start " + publisherId);
        }

        /// <summary>
        /// The listener is discarded and never called; the real SDK calls it with network callback
        /// events.
        /// </summary>
        public static void SetNetworkCallbackListener(Action<string, string> listener)
        {
        }

        public static void ShowDebugLogs()
        {
        }

        public static void HideDebugLogs()
        {
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: ShowMediationTestSuite");
        }

        public static void SetGdprConsent(bool consent)
        {
            Debug.Log("Heyzap: SetGdprConsent " + consent);
        }
    }

    public class HZShowOptions
    {
        public string Tag = "default";
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
        public string IncentivizedInfo;
    }

    public class HZBannerShowOptions : HZShowOptions
    {
        public string Position = "bottom";
    }

    public class HZOfferWallShowOptions : HZShowOptions
    {
        public bool ShouldCloseAfterFirstClick;
    }

    // One full-screen ad kind; T keeps each kind's listener and fetched tags apart.
    public class HZAd<T>
    {
        private static Action<string, string> listener;
        private static readonly HashSet<string> fetched = new HashSet<string>();

        public static void SetDisplayListener(Action<string, string> displayListener)
        {
            listener = displayListener;
        }

        /// <summary>
        /// The tag becomes available at once and nothing is reported; the real SDK loads an ad over
        /// the network and reports the outcome to the display listener.
        /// </summary>
        public static void Fetch(string tag = "default")
        {
            fetched.Add(tag);
        }

        public static bool IsAvailable(string tag = "default")
        {
            return fetched.Contains(tag);
        }

        // The SDK fetches the next ad itself after a show, so the tag stays available.
        protected static void Display(string kind, HZShowOptions options, params string[] states)
        {
            string tag = options == null ? "default" : options.Tag;
            if (!IsAvailable(tag))
            {
                Debug.Log("Heyzap: " + kind + " not available (" + tag + ")");
                Report("failed", tag);
                return;
            }
            Debug.Log("Heyzap: " + kind + " shown (" + tag + ")");
            // The states reach the listener synchronously inside the show call; the real SDK
            // reports them as the ad opens and closes.
            foreach (string state in states)
            {
                Report(state, tag);
            }
        }

        protected static void Report(string state, string tag)
        {
            if (listener != null)
            {
                listener(state, tag);
            }
        }
    }

    public class HZInterstitialAd : HZAd<HZInterstitialAd>
    {
        public static void ShowWithOptions(HZShowOptions options)
        {
            Display("interstitial", options, "show", "hide");
        }
    }

    public class HZVideoAd : HZAd<HZVideoAd>
    {
        public static void ShowWithOptions(HZShowOptions options)
        {
            Display("video", options, "show", "hide");
        }
    }

    public class HZIncentivizedAd : HZAd<HZIncentivizedAd>
    {
        public static void ShowWithOptions(HZIncentivizedShowOptions options)
        {
            Display("incentivized", options, "show", "incentivized_result_complete", "hide");
        }
    }

    public class HZOfferWallAd : HZAd<HZOfferWallAd>
    {
        public static void ShowWithOptions(HZOfferWallShowOptions options)
        {
            Display("offerwall", options, "show", "hide");
        }
    }

    public class HZBannerAd : HZAd<HZBannerAd>
    {
        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Debug.Log("Heyzap: banner shown (" + options.Position + ", " + options.Tag + ")");
            Report("loaded", options.Tag);
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: banner hidden");
        }

        public static void Destroy()
        {
            Debug.Log("Heyzap: banner destroyed");
        }
    }
}
