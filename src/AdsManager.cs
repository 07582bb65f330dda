/*
 * Keeps one persistent ad controller that covers AdMob banner, interstitial and rewarded video
 * alongside Unity Ads. The first AdsManager found or awoken is kept across scene loads, and later
 * copies are destroyed. Rewarded playback tries the Unity Ads "rewardedVideo" placement first and
 * falls back to AdMob; either path pays out through giveReward. An interstitial requested before
 * it has loaded is remembered by a flag and shown by the load handler. While a Unity Ads video
 * plays, WaitForAd freezes game time.
 */
using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Lazy lookup covers callers whose Awake runs before this one's; AdInitialization is one such
	/// caller.
	/// </summary>
	public static AdsManager Instance
	{
		get
		{
			if (AdsManager._instance == null)
			{
				AdsManager._instance = UnityEngine.Object.FindObjectOfType<AdsManager>();
				UnityEngine.Object.DontDestroyOnLoad(AdsManager._instance.gameObject);
			}
			return AdsManager._instance;
		}
	}

	private void Awake()
	{
		if (AdsManager._instance == null)
		{
			AdsManager._instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
			return;
		}
		// Duplicates from reloaded scenes remove their whole game object, not just this component.
		if (this != AdsManager._instance)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
		MobileAds.Initialize(this.app_appid);
	}

	public void RequestRewardBasedVideo(string rewardedID)
	{
		this.rewardedVideoID = rewardedID;
		// The handlers are added once: the shared instance keeps them for every later load.
		if (this.rewardBasedVideo != null)
		{
			this.rewardBasedVideo.LoadAd(this.createAdRequest(), rewardedID);
			return;
		}
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;
		this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		this.rewardBasedVideo.LoadAd(this.createAdRequest(), rewardedID);
	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	public void ShowRewardBasedVideo()
	{
		// If neither network is ready, a fresh AdMob load is started and nothing is shown now.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			this.ShowAd("rewardedVideo");
			return;
		}
		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
			return;
		}
		this.RequestRewardBasedVideo(this.rewardedVideoID);
		base.print("Reward based video ad is not ready yet.");
	}

	public void ShowAd(string zone = "")
	{
		// An empty zone is turned into null before it is passed to Unity Ads.
		if (string.Equals(zone, string.Empty))
		{
			zone = null;
		}
		ShowOptions showOptions = new ShowOptions();
		showOptions.resultCallback = this.AdCallbackhandler;
		if (Advertisement.IsReady(zone))
		{
			Advertisement.Show(zone, showOptions);
			base.StartCoroutine(this.WaitForAd());
		}
	}

	/// <summary>
	/// Only a finished view grants the reward; a skipped or failed view just logs.
	/// </summary>
	private void AdCallbackhandler(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			this.giveReward();
			Debug.Log("Ad Finished. Rewarding player...");
			return;
		case ShowResult.Skipped:
			Debug.Log("Ad skipped. Son, I am dissapointed in you");
			return;
		case ShowResult.Failed:
			Debug.Log("I swear this has never happened to me before");
			return;
		default:
			return;
		}
	}

	private IEnumerator WaitForAd()
	{
		// The previous scale is saved so a game that was already paused stays paused afterwards.
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		// Polling begins on the next frame; time stays frozen until isShowing turns false.
		yield return null;
		while (Advertisement.isShowing)
		{
			yield return null;
		}
		Time.timeScale = currentTimeScale;
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoLoaded event received.");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoStarted event received");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoClosed event received");
		// Starts the next load at once so the following show finds an ad ready.
		this.RequestRewardBasedVideo(this.rewardedVideoID);
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		// Uses the same payout as a finished Unity Ads view.
		this.giveReward();
	}

	public void giveReward()
	{
		VideoManager.Static.RewardUpdate();
		// Stores the local time as text, using the current culture's format.
		PlayerPrefs.SetString("Time", DateTime.Now.ToString());
	}

	public void initAdmobBanner(string admobID)
	{
		// The position is read once here, so changing BannerAtTop later does not move an existing
		// banner.
		this.bannerView = new BannerView(admobID, AdSize.Banner, AdsManager.BannerAtTop ? AdPosition.Top : AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		this.bannerView.LoadAd(request);
		// The banner stays hidden until showBanner is called.
		this.hideBanner();
	}

	public void showBanner()
	{
		this.bannerView.Show();
	}

	public void hideBanner()
	{
		this.bannerView.Hide();
	}

	public void initAdmobInterstitial(string interstitialID)
	{
		this.interstitialID = interstitialID;
		this.interstitial = new InterstitialAd(interstitialID);
		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
		// Shows the ad on load only if ShowInterstitail asked while it was not ready. The flag is
		// cleared first so later loads do not pop up.
		this.interstitial.OnAdLoaded += delegate(object sender, EventArgs args)
		{
			if (this.showAdmobInsterstitial)
			{
				this.showAdmobInsterstitial = false;
				this.interstitial.Show();
			}
		};
		this.interstitial.OnAdClosed += this.interstitialADClosed;
	}

	public void interstitialADClosed(object sender, EventArgs args)
	{
		this.interstitial.Destroy();
		// A destroyed ad loads nothing, so a new one takes its place, with the handlers.
		this.initAdmobInterstitial(this.interstitialID);
	}

	public void ShowInterstitail()
	{
		if (this.interstitial.IsLoaded())
		{
			this.interstitial.Show();
			return;
		}
		// The Unity Ads "video" placement below is shown if ready, whatever happens to this
		// pending request.
		this.showAdmobInsterstitial = true;
		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
		if (Advertisement.IsReady("video"))
		{
			Advertisement.Show("video");
			base.StartCoroutine(this.WaitForAd());
		}
	}

	public void HideAdmobInterstitial()
	{
		// Cancels a pending show so an AdMob load that is still in flight stays hidden.
		this.showAdmobInsterstitial = false;
	}

	public void LoadingAD()
	{
		this.ShowInterstitail();
	}

	private void OnApplicationQuit()
	{
		this.interstitial.Destroy();
		this.bannerView.Destroy();
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		base.print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		base.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		base.print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		base.print("HandleInterstitialClosed event received");
		AdRequest request = new AdRequest.Builder().Build();
		this.interstitial.LoadAd(request);
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		base.print("HandleInterstitialLeftApplication event received");
	}

	private static AdsManager _instance;

	private InterstitialAd interstitial;

	private BannerView bannerView;

	private RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// Static so it can be set before the banner exists, as AdInitialization does.
	/// </summary>
	public static bool BannerAtTop = false;

	private bool showAdmobInsterstitial;

	/// <summary>
	/// Passed to MobileAds.Initialize in Start.
	/// </summary>
	public string app_appid;

	/// <summary>
	/// Kept so the close handler and the fallback path can reload with the same unit id.
	/// </summary>
	private string rewardedVideoID;

	private string interstitialID;
}
