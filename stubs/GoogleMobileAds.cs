// Stand-in for the AdMob SDK: no network and no ad screen. Loads answer one frame later, as a
// network would; a shown ad is printed and watched to the end.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The real SDK sets itself up here. This stub only logs the app id.
	/// </summary>
	public static class MobileAds
	{
		public static void Initialize(string appId) => Debug.Log("AdMob initialised: " + appId);
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public enum AdSize
	{
		Banner
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		/// <summary>
		/// This stub logs success at once and raises no event. The real BannerView loads over the
		/// network and reports the outcome through its events.
		/// </summary>
		public void LoadAd(AdRequest request) => Debug.Log("Banner " + this.adUnitId + " loaded");

		public void Show() => Debug.Log("Banner shown at the " + this.position);

		public void Hide() => Debug.Log("Banner hidden");

		public void Destroy() => Debug.Log("Banner destroyed");

		private readonly string adUnitId;

		private readonly AdPosition position;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;

		public double Amount;
	}

	/// <summary>What an interstitial and a rewarded video share: loading and showing.</summary>
	public abstract class FullScreenAd
	{
		public bool IsLoaded() => this.loaded;

		public void Show()
		{
			if (this.loaded)
			{
				Debug.Log(this.kind + " " + this.adUnitId + " shown");
				this.loaded = false;
				this.Watched();
				this.OnAdClosed?.Invoke(this, EventArgs.Empty);
			}
		}

		protected void Load(string adUnitId) => MonoBehaviour.routines.Add(this.Answer(adUnitId));

		private IEnumerator Answer(string adUnitId)
		{
			this.adUnitId = adUnitId;
			// Only an empty id fails here. With the real SDK, network errors and no fill fail too.
			this.loaded = !string.IsNullOrEmpty(adUnitId);
			if (this.loaded)
			{
				Debug.Log(this.kind + " " + adUnitId + " loaded");
				this.OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				this.OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
			}
			yield break;
		}

		protected virtual void Watched()
		{
		}

		public event EventHandler<EventArgs> OnAdLoaded;

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public event EventHandler<EventArgs> OnAdClosed;

		protected string kind;

		protected string adUnitId;

		protected bool loaded;
	}

	public class InterstitialAd : FullScreenAd
	{
		public InterstitialAd(string adUnitId)
		{
			this.kind = "Interstitial";
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (this.destroyed)
			{
				Debug.Log("Interstitial " + this.adUnitId + " is destroyed and loads nothing");
				return;
			}
			this.Load(this.adUnitId);
		}

		public void Destroy()
		{
			this.loaded = false;
			this.destroyed = true;
			Debug.Log("Interstitial destroyed");
		}

		private bool destroyed;
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		private RewardBasedVideoAd()
		{
			this.kind = "Rewarded video";
		}

		public static RewardBasedVideoAd Instance => RewardBasedVideoAd.instance ??= new RewardBasedVideoAd();

		public void LoadAd(AdRequest request, string adUnitId) => this.Load(adUnitId);

		protected override void Watched()
		{
			this.OnAdOpening?.Invoke(this, EventArgs.Empty);
			this.OnAdStarted?.Invoke(this, EventArgs.Empty);
			// The reward is always one coins here. In the SDK, its type and amount come from the
			// ad unit's settings.
			this.OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
		}

		public event EventHandler<EventArgs> OnAdOpening;

		public event EventHandler<EventArgs> OnAdStarted;

		public event EventHandler<Reward> OnAdRewarded;

		/// <summary>Raised by nothing here: the viewer never leaves the app.</summary>
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		private static RewardBasedVideoAd instance;
	}
}
