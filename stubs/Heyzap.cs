// Stand-in for Heyzap, an ad service that is not rebuilt: banners, interstitials and rewarded videos
// print what the player would see. A shown video is watched to its end and, on the next frame,
// reports "incentivized_result_complete" to the listener set at that time; one the player closes
// first reports "incentivized_result_user_canceled".
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options) => Console.WriteLine("ads: started");
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) => Console.WriteLine("ads: banner shown at the " + options.Position);

        public static void Hide() => Console.WriteLine("ads: banner hidden");
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Console.WriteLine("ads: interstitial shown");
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool fetched, closed;

        public static void Fetch() => fetched = true;

        public static bool IsAvailable() => fetched;

        public static void Show()
        {
            if (!fetched) return;
            Console.WriteLine("ads: rewarded video playing");
            closed = false;
            Engine.Schedule(1, () =>
            {
                Console.WriteLine(closed ? "ads: rewarded video closed before its end" : "ads: rewarded video watched to the end");
                listener?.Invoke(closed ? "incentivized_result_user_canceled" : "incentivized_result_complete", "");
            });
        }

        /// <summary>The player closes the video that is playing.</summary>
        public static void Close() => closed = true;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
    }
}
