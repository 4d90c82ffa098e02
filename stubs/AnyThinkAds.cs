// Stand-in for the ad SDK (AnyThinkAds.Api): no ad network here. Loading makes an ad ready;
// showAd plays it through at once and calls the listener in order: start, end, reward, closed.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public static class ATSDKAPI
    {
        /// <summary>
        /// Ignores both keys and does nothing; the real SDK initializes with them.
        /// </summary>
        public static void initSDK(string appId, string appKey) { }
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        ATRewardedVideoListener listener;
        readonly HashSet<string> ready = new HashSet<string>();
        public void setListener(ATRewardedVideoListener l) { listener = l; }
        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            ready.Add(placementId);
            listener?.onRewardedVideoAdLoaded(placementId);
        }
        public bool hasAdReady(string placementId) { return ready.Contains(placementId); }
        public void showAd(string placementId)
        {
            if (!ready.Remove(placementId) || listener == null) return;
            var info = new ATCallbackInfo();
            listener.onRewardedVideoAdPlayStart(placementId, info);
            listener.onRewardedVideoAdPlayEnd(placementId, info);
            listener.onReward(placementId, info);
            listener.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}
