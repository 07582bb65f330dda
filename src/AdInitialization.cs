/*
 * Runs the first scene's ad setup only once per app run, even across scene reloads, by checking a
 * static flag. It resets time scale and initializes AdMob banner, interstitial and rewarded video
 * plus Unity Ads.
 */
using UnityEngine;

public class AdInitialization : MonoBehaviour
{
	private void Awake()
	{
		if (!AdInitialization.once)
		{
			Time.timeScale = 1f;
			// Must come before initAdmobBanner, which reads this flag to place the banner.
			AdsManager.BannerAtTop = true;
			AdsManager.Instance.initAdmobBanner(this.BannerId);
			AdsManager.Instance.initAdmobInterstitial(this.InterstitialId);
			UnityEngine.Advertisements.Advertisement.Initialize(this.unityid, false);
			AdsManager.Instance.RequestRewardBasedVideo(this.admobRewardedVideoID);
			AdInitialization.once = true;
		}
	}

	[SerializeField]
	private string BannerId;

	[SerializeField]
	private string InterstitialId;

	[SerializeField]
	private string admobRewardedVideoID;

	[SerializeField]
	private string unityid;

	private static bool once;
}
