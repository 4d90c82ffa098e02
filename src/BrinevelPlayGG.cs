/*
 * Shows rewarded video ads and grants the matching reward. Start initialises the SDK and requests
 * the first ad. ShowVideo and ShowVideoFH store a reward mode in ADMode, then show a ready ad or
 * else only request a load. A listener, registered on the first load, reads ADMode through the
 * static instance when the reward arrives, and it requests the next ad whenever one closes, so
 * Awake must have set instance before any callback.
 */
using AnyThinkAds.Api;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrinevelPlayGG : MonoBehaviour
{
    public static BrinevelPlayGG instance;
    public class ATCallbackListener : ATRewardedVideoListener
    {

        public void onRewardedVideoAdLoaded(string placementId)
        {

        }
        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {

        }
        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {


        }
        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {

        }
        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {

        }
        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            // Reloads whatever isReward is, so the next Show call finds an ad queued.
            instance.LoadVideo();
        }
        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {

        }
        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            // ADMode holds whatever the last Show call set; values other than 1 and 2 grant
            // nothing.
            if (instance.ADMode == 1)
            {
                UIManager.instance.ShowLiftTipsUI("恭喜", "获得200金币 1PB");
                GameManager.instance.player.Gold += 200;
                Key.instance.SeverNewName("CPB2|" + GameManager.instance.player.PlayerName + "|1", false);
                UIManager.instance.ShowNeedGoldUI();
            }
            else if (instance.ADMode == 2)
            {
                GameManager.instance.player.FuHuo(0);
                UIManager.instance.ShowLiftTipsUI("恭喜", "原地复活!");
                UIManager.instance.ShowPlayerDieUI();
                // Each revive granted here lowers resetCountAD by one.
                GameManager.instance.resetCountAD--;
            }

        }
    }
    private ATCallbackListener listener;

    private string plac = "YOUR_PLACEMENT_ID";
    private string appid = "YOUR_APP_ID";
    private string appkey = "YOUR_APP_KEY";
    public int ADMode;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ATSDKAPI.initSDK(appid, appkey);
        LoadVideo();
    }
    public void LoadVideo()
    {


        // The listener is created and registered only once; later loads reuse it.
        if (listener == null)
        {
            listener = new ATCallbackListener();
            ATRewardedVideo.Instance.setListener(listener);
        }
        Dictionary<string, string> extra = new Dictionary<string, string>();

        ATRewardedVideo.Instance.loadVideoAd(plac, extra);
    }

    public void ShowVideo()
    {
        ADMode = 1;
        // With no ad ready nothing is shown; ADMode stays set and the player must call again once
        // the load finishes.
        if (ATRewardedVideo.Instance.hasAdReady(plac))
        {

            ATRewardedVideo.Instance.showAd(plac);
        }
        else
        {
            LoadVideo();
        }
    }

    public void ShowVideoFH()
    {
        ADMode = 2;

        if (ATRewardedVideo.Instance.hasAdReady(plac))
        {
            ATRewardedVideo.Instance.showAd(plac);
        }
        else
        {
            LoadVideo();
        }
    }
}
