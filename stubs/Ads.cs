// Stand-ins for the ad and analytics plug-ins (MoPubAds, GameAnalyticsSDK, Analytics), written from
// the scripts' calls. Each call prints what it would show or send; no ad is shown, and a rewarded
// video never completes by itself: GamePlayManager.onRewardedVideoComplete comes only from a test.
using System;

public enum MoPubAdPosition { BOTTOM }

public static class MoPubAds
{
    public const string _bannerAdUnitId = "banner";
    public const string _interstitialOnStartId = "interstitialOnStart";
    public const string _interstitialOnGpEndId = "interstitialOnGpEnd";
    public const string _rewardedOnSkipLevel = "rewardedOnSkipLevel";
    // PlayerPrefs key that marks the ads removed.
    public const string _RemoveAdPrefs = "RemoveAds";

    public static void initBanner(string adUnitId, MoPubAdPosition position) { Console.WriteLine("ad: banner " + adUnitId + " at " + position); }
    public static void showBanner(string adUnitId) { Console.WriteLine("ad: show banner " + adUnitId); }
    public static void hideBanner(string adUnitId) { Console.WriteLine("ad: hide banner " + adUnitId); }
    public static void destroyBanner() { Console.WriteLine("ad: destroy banner"); }
    public static void loadAd(string adUnitId) { Console.WriteLine("ad: load " + adUnitId); }
    public static void showAd(string adUnitId) { Console.WriteLine("ad: show " + adUnitId); }
    public static void showRewardVideo(string adUnitId) { Console.WriteLine("ad: rewarded video " + adUnitId); }
}

public static class Analytics
{
    public static void LogScreen(string screen) { Console.WriteLine("analytics: screen " + screen); }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    public enum GAResourceFlowType { Source, Sink }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { Send("design " + eventName); }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression1, string progression2, string progression3, int score)
        {
            Send("progression " + status + " " + progression1 + ":" + progression2 + ":" + progression3 + " " + score);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Send("resource " + flowType + " " + amount + " " + currency + " " + itemType + ":" + itemId);
        }

        /// <summary>
        /// The receipt and signature are dropped here, whereas GameAnalytics' own method sends them
        /// with the event for validation.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Send("business " + amount + " " + currency + " " + itemType + ":" + itemId + " " + cartType);
        }

        static void Send(string gaEvent) { Console.WriteLine("analytics: " + gaEvent); }
    }
}
