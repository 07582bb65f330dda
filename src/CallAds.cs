/*
 * Gives scene objects, such as UI buttons, entry points to ads. Banner and interstitial requests
 * go to AdsManager unless the "RemoveAds" PlayerPrefs value is nonzero, while hiding is always
 * allowed. Rewarded video is handled here directly on the shared AdMob instance. It is loaded once
 * in Start with admobRewardedVideoID and shown only if a load has already finished. The handlers
 * here only log.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class CallAds : MonoBehaviour
{
	private void Start()
	{
		// This is the same shared object AdsManager uses, so both sets of handlers receive its
		// events. Each started CallAds adds another set of handlers.
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;
		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
		this.RequestRewardBasedVideo();
	}

	public void ShowIntersti()
	{
		// A missing key reads as 0, so ads show until the key is set to a nonzero value.
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			AdsManager.Instance.ShowInterstitail();
		}
	}

	public void ShowBanner()
	{
		if (PlayerPrefs.GetInt("RemoveAds") == 0)
		{
			// Banner display is gated the same way as interstitials.
			AdsManager.Instance.showBanner();
		}
	}

	public void HideBanner()
	{
		AdsManager.Instance.hideBanner();
	}

	public void RewardedVideo()
	{
		this.ShowRewardBasedVideo();
	}

	public void RequestRewardBasedVideo()
	{
		// Sends the inspector's unit id. The field rewardedVideoID is not read here.
		this.rewardBasedVideo.LoadAd(this.createAdRequest(), this.admobRewardedVideoID);
	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	public void ShowRewardBasedVideo()
	{
		// When no ad is loaded, nothing is shown and no new load is started.
		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
			return;
		}
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		base.print("HandleRewardBasedVideoLoaded event received");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		base.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		base.print("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		base.print("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		base.print("HandleRewardBasedVideoClosed event received");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Amount and Type come from the reward configured for the ad unit.
		base.print("HandleRewardBasedVideoRewarded event received for " + args.Amount + " " + args.Type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		base.print("HandleRewardBasedVideoLeftApplication event received");
	}

	private RewardBasedVideoAd rewardBasedVideo;

	private string rewardedVideoID;

	/// <summary>
	/// Every load from this component uses this id; set it in the inspector.
	/// </summary>
	public string admobRewardedVideoID = "YOUR_REWARDED_AD_UNIT_ID";
}
