/*
 * xUnit tests that drive Program.Start, Main and Act against the stub engine and check the console
 * text that the scripts log. The constructor sends Console output into a StringWriter. Play runs
 * actions, then hands back and clears that text, so each check sees only the output of its own
 * actions. Has looks for substrings. Several expected strings span two log lines joined by a
 * newline, so they also fix the order of those two lines.
 */
using System;
using System.IO;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the example's scene as one app run. The statics live for the whole run, so the
/// tests of this one class run one at a time, and each clears them first.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before each one.
	/// </summary>
	public JobTests()
	{
		// Every Debug.Log goes through Console, so it lands in this test's log.
		Console.SetOut(this.log);
		JobTests.NewAppRun();
	}

	/// <summary>
	/// Walks every static field of each type in AdsManager's assembly. This forgets singletons,
	/// settings and stored prefs left by an earlier test.
	/// </summary>
	private static void NewAppRun()
	{
		foreach (Type type in typeof(AdsManager).Assembly.GetTypes())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Readonly fields can't be reassigned. A public parameterless Clear found by
				// reflection on the field's type empties them instead, and types without one keep
				// their contents.
				if (field.IsInitOnly)
				{
					field.FieldType.GetMethod("Clear")?.Invoke(field.GetValue(null), null);
				}
				else if (!field.IsLiteral)
				{
					field.SetValue(null, null);
				}
			}
		}
	}

	/// <summary>Plays the player's actions and returns what was logged since the last call.</summary>
	private string Play(params string[] actions)
	{
		// Each string goes through the same parser as a line of standard input.
		Array.ForEach(actions, Program.Act);
		string logged = this.log.ToString();
		// Clearing the buffer makes the next Play return only later output.
		this.log.GetStringBuilder().Clear();
		return logged;
	}

	private static void Has(string logged, params string[] lines)
	{
		Array.ForEach(lines, line => Assert.Contains(line, logged));
	}

	[Fact]
	public void AdStartUpSetsUpEachNetworkOncePerAppRun()
	{
		// Time scale starts at zero, so the check below expects ad start-up to bring it to 1
		// within one frame.
		Time.timeScale = 0f;
		Program.Start(new string[0]);
		// Full-screen loads answer a frame after their request, so they appear only after frames
		// 1.
		Has(this.Play("frames 1"), "Banner sample-banner loaded\nBanner hidden", "Unity Ads initialised: 1234567", "AdMob initialised: sample-app", "Interstitial sample-interstitial loaded", "Rewarded video sample-rewarded loaded");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(AdsManager.BannerAtTop);
		// A click reloads the scene. The new scene's start-up must not load the banner or start
		// Unity Ads a second time.
		string reloaded = this.Play("ResetButton OnMouseDown", "frames 1");
		Assert.DoesNotContain("Banner sample-banner loaded", reloaded);
		Assert.DoesNotContain("Unity Ads initialised", reloaded);
	}

	[Fact]
	public void OneAdsManagerOutlivesSceneLoadsAndReleasesAdsOnQuit()
	{
		// Main plays this one tap and then sends OnApplicationQuit, so an empty Play returns
		// everything that Main logged.
		Console.SetIn(new StringReader("ResetButton OnTap\n"));
		Program.Main(new string[0]);
		Has(this.Play(), "Scene reloaded\nDestroyed AdsManager", "Interstitial destroyed\nBanner destroyed");
		// An Object counts as true only while it is in the live list, so the kept instance must
		// have survived the reload.
		Assert.True(AdsManager.Instance);
		Assert.Same(AdsManager.Instance, Assert.Single(UnityEngine.Object.FindObjectsOfType<AdsManager>()));
	}

	[Fact]
	public void BannerShowsUnlessAdsAreRemovedAndAlwaysHides()
	{
		Program.Start(new string[0]);
		Has(this.Play("CallAds ShowBanner", "CallAds HideBanner"), "Banner shown at the Top\nBanner hidden");
		PlayerPrefs.SetInt("RemoveAds", 1);
		string removed = this.Play("frames 1", "CallAds ShowBanner", "CallAds ShowIntersti", "CallAds HideBanner");
		// DoesNotContain is case-sensitive. "show" still matches "shows" and "shown", so no ad and
		// no banner may appear while RemoveAds is 1.
		Assert.DoesNotContain("show", removed);
		Has(removed, "Banner hidden");
	}

	[Fact]
	public void InterstitialShowsWhenLoadedOrOnceItLoadsAndTheNextLoads()
	{
		Program.Start(new string[0]);
		// The interstitial is not loaded yet when asked, and the log expects a Unity Ads video in
		// its place.
		Has(this.Play("CallAds ShowIntersti"), "Unity Ads shows video");
		Has(this.Play("frames 1"), "Interstitial sample-interstitial shown\nInterstitial destroyed");
		Has(this.Play("frames 1", "AdsManager LoadingAD"), "Interstitial sample-interstitial loaded", "Interstitial sample-interstitial shown");
		// Hiding between the request and the load must cancel the show that the load would
		// otherwise bring.
		string cancelled = this.Play("AdsManager LoadingAD", "AdsManager HideAdmobInterstitial", "frames 1");
		Has(cancelled, "Interstitial sample-interstitial loaded");
		Assert.DoesNotContain("Interstitial sample-interstitial shown", cancelled);
		Has(this.Play("AdsManager LoadingAD", "frames 1"), "shown\nInterstitial destroyed", "Interstitial sample-interstitial loaded");
	}

	[Fact]
	public void RewardedVideoTriesUnityThenAdmobAndRewardsOnceAVideo()
	{
		Program.Start(new string[0]);
		Has(this.Play("AdsManager ShowRewardBasedVideo"), "Unity Ads shows rewardedVideo: Finished", "Reward total: 1");
		Assert.NotEmpty(PlayerPrefs.GetString("Time"));
		JobTests.NewAppRun();
		// unityid= gives an empty game id, so Unity Ads is never ready and AdMob's rewarded video
		// is used.
		Program.Start(new[] { "unityid=" });
		Has(this.Play("AdsManager ShowRewardBasedVideo"), "Reward based video ad is not ready yet.");
		// Three shows, each followed by a frame for the reload, give a Reward total of 3.
		string watched = this.Play("frames 1", "AdsManager ShowRewardBasedVideo", "frames 1", "AdsManager ShowRewardBasedVideo", "frames 1", "AdsManager ShowRewardBasedVideo", "frames 1");
		Has(watched, "Rewarded video sample-rewarded shown", "Reward total: 3");
		Assert.Equal(3, PlayerPrefs.GetInt("Reward"));
	}

	[Fact]
	public void EmptyAdUnitIdsLoadAndShowNothing()
	{
		// An empty id fails its load with "No ad unit id" one frame after the request.
		Program.Start(new[] { "unityid=", "InterstitialId=", "admobRewardedVideoID=" });
		string logged = this.Play("frames 1", "AdsManager ShowRewardBasedVideo", "CallAds ShowIntersti", "frames 1");
		Has(logged, "HandleRewardBasedVideoFailedToLoad event received with message: No ad unit id", "Reward based video ad is not ready yet.");
		Assert.DoesNotContain("show", logged);
	}

	[Fact]
	public void UnityAdRewardsOnlyFinishedViewsAndStopsGameTimeWhileItPlays()
	{
		Program.Start(new string[0]);
		// With 0.5 rather than 1, the value expected back after the frame is the one in force
		// before the ad.
		Time.timeScale = 0.5f;
		Has(this.Play("AdsManager ShowAd"), "Unity Ads shows default placement: Finished", "Reward total: 1");
		Assert.Equal(0f, Time.timeScale);
		this.Play("frames 1");
		Assert.Equal(0.5f, Time.timeScale);
		// skip makes the stub report Skipped, so Reward stays at 1.
		Has(this.Play("skip", "AdsManager ShowAd rewardedVideo"), "Unity Ads shows rewardedVideo: Skipped");
		Assert.Equal(1, PlayerPrefs.GetInt("Reward"));
	}

	[Fact]
	public void CallAdsShowsItsRewardedVideoOnlyWhenLoaded()
	{
		Program.Start(new string[0]);
		Has(this.Play("frames 1", "CallAds RewardedVideo"), "HandleRewardBasedVideoRewarded event received for 1 coins", "Reward total: 1");
		// The first show used the loaded ad and no frame has passed, so nothing is loaded.
		Assert.DoesNotContain("shown", this.Play("CallAds RewardedVideo"));
	}

	[Fact]
	public void FlasherTakesMat1WhileTheSineIsPositiveAndNothingWithoutATarget()
	{
		Program.Start(new string[0]);
		ChangingMAterial flasher = GameObject.Find("Flasher").GetComponent<ChangingMAterial>();
		FieldInfo timeCounter = typeof(ChangingMAterial).GetField("timeCounter", BindingFlags.Instance | BindingFlags.NonPublic);
		// The counter starts at one of four values, 100 to 175 in steps of 25.
		Assert.Contains((float)timeCounter.GetValue(flasher), new[] { 100f, 125f, 150f, 175f });
		Has(this.Play("frames 130"), "Flasher material: Red", "Flasher material: Blue");
		// The renderer must hold mat1 while the sine of the counter is positive, and mat2
		// otherwise.
		Assert.Same(Mathf.Sin((float)timeCounter.GetValue(flasher)) > 0f ? flasher.mat1 : flasher.mat2, flasher.targetObj.material);
		MeshRenderer renderer = flasher.targetObj;
		Material shown = renderer.material;
		flasher.targetObj = null;
		this.Play("frames 130");
		Assert.Same(shown, renderer.material);
	}

	[Fact]
	public void ResetButtonResetsOnClickTapAndHeldR()
	{
		Program.Start(new string[0]);
		Has(this.Play("ResetButton OnMouseEnter", "ResetButton OnMouseExit"), "ResetButton scales to (1.5, 1.5, 1.5) in 1 s, easeOutElastic\nResetButton scales to (1, 1, 1) in 1 s, easeOutElastic");
		Has(this.Play("ResetButton OnMouseDown"), "Level profile reset\nScene reloaded");
		Has(this.Play("ResetButton OnTap"), "Level profile reset\nScene reloaded");
		PlayerPrefs.SetInt("Reward", 2);
		// Splitting gives one more part than there are matches. Three parts means two resets, one
		// for each frame with R held, and none after the release.
		Assert.Equal(3, this.Play("hold R", "frames 2", "release R", "frames 1").Split("Level profile reset").Length);
		// The reset is expected to clear PlayerPrefs, and a missing key reads as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Reward"));
		GameObject.Find("ResetButton").GetComponent<ResetProfileScript>().resetOnRKey = false;
		Assert.DoesNotContain("reset", this.Play("hold R", "frames 1"));
		GameObject bare = new GameObject("Bare");
		bare.AddComponent<ResetProfileScript>();
		// With no MadSprite on the object, Start must still run without throwing.
		bare.SendMessage("Start");
	}

	private readonly StringWriter log = new StringWriter();
}
