// Stand-in for the HF.Mob ad and analytics SDK (not rebuilt): every ad is reported available,
// showing one writes a line, a rewarded video calls back at once (true: watched to the end; a test
// sets RewardedVideoWatched to false to play a player who closes it early), and analytics events
// are written as lines.
using System;

namespace HF.Mob
{
    public static class HFMob
    {
        static void Line(string text) => Console.WriteLine("[HFMob] " + text);

        public static void Init(Action onInitialized) { Line("init"); onInitialized?.Invoke(); }
        public static bool IsAdsServiceEnabled() => true;
        public static bool IsAnalyticsEnabled() => true;

        public static bool RewardedVideoWatched = true;
        public static bool IsRewardedVdieoAdAvailable(int placement) => true;
        public static void ShowRewardedVideoAd(int placement, Action<bool> onComplete) { Line("rewarded video " + placement); onComplete(RewardedVideoWatched); }
        public static bool IsInterstitialAdAvailable() => true;
        public static void ShowInterstitialAd(Action onClosed) { Line("interstitial"); onClosed?.Invoke(); }
        public static bool IsFullscreenVideoAdAvailable() => true;
        public static void ShowFullscreenVideoAd(Action onClosed) { Line("fullscreen video"); onClosed?.Invoke(); }
        public static bool IsBannerAdAvailable() => true;
        public static void ShowBannerAd(bool top, Action onShown, Action onClosed) { Line("banner shown"); onShown?.Invoke(); }
        public static void HideBannerAd() => Line("banner hidden");
        public static bool IsSplashAdAvailable() => true;
        public static void ShowSplashAd(Action onClosed, bool fullScreen) { Line("splash"); onClosed?.Invoke(); }

        public static void TrackCustomEvent(string eventName, string value) => Line("event " + eventName + " " + value);
        public static void OnGameStarted(string level) => Line("game started " + level);
        public static void OnGameFailed(string level, string reason) => Line("game failed " + level);
        public static void OnGameFinished(string level) => Line("game finished " + level);
    }
}
