// Stand-ins for the ad services that AdsManager uses: Chartboost (ChartboostSDK), AdColony and Unity
// Ads (UnityEngine.Advertisements, with the UnityAdsHelper script of its example). None can be had
// here: each prints what it would show and completes at once through the callbacks AdsManager
// listens to, and its static switch hasAd says whether it has an ad (on by default).
using System;
using ChartboostSDK;
using UnityEngine.Advertisements;

namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		NoAdFound
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static bool hasAd = true;

		public static event Action<CBLocation> didCloseInterstitial, didDisplayInterstitial, didClickInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheMoreApps(CBLocation location)
		{
		}

		public static void showMoreApps(CBLocation location)
		{
			Console.WriteLine("Chartboost: more apps at " + location);
		}

		/// <summary>
		/// Shown and closed at once, or failed to load when there is no ad.
		/// </summary>
		public static void showInterstitial(CBLocation location)
		{
			if ( !hasAd )
			{
				didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Console.WriteLine("Chartboost: interstitial at " + location);
			didDisplayInterstitial?.Invoke(location);
			didCloseInterstitial?.Invoke(location);
		}

		public static bool hasRewardedVideo(CBLocation location) => hasAd;

		public static void cacheRewardedVideo(CBLocation location)
		{
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Console.WriteLine("Chartboost: rewarded video at " + location);
			didCompleteRewardedVideo?.Invoke(location, 1);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool hasAd = true;

		public static void Initialize(string gameId)
		{
			Console.WriteLine("Unity Ads: initialized " + gameId);
		}

		public static bool IsReady() => hasAd;

		public static void Show()
		{
			Console.WriteLine("Unity Ads: video");
		}
	}
}

/// <summary>
/// Hands on to Advertisement, and calls back when the rewarded video is done.
/// </summary>
public static class UnityAdsHelper
{
	public static bool IsReady(string zoneId) => Advertisement.IsReady();

	public static void ShowAd(string zoneId, Action handleFinished)
	{
		Console.WriteLine("Unity Ads: rewarded video in " + zoneId);
		handleFinished();
	}
}

public static class AdColony
{
	public static bool hasAd = true;
	public static Action<bool, string, int> OnV4VCResult;

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		Console.WriteLine("AdColony: configured " + appId + " with zones " + string.Join(", ", zoneIds));
	}

	public static bool IsVideoAvailable(string zoneId) => hasAd;

	public static bool IsV4VCAvailable(string zoneId) => hasAd;

	public static void ShowVideoAd(string zoneId)
	{
		Console.WriteLine("AdColony: video in " + zoneId);
	}

	/// <summary>
	/// The reward video plays and reports success at once.
	/// </summary>
	public static void OfferV4VC(bool showPopup, string zoneId)
	{
		Console.WriteLine("AdColony: rewarded video in " + zoneId);
		OnV4VCResult?.Invoke(true, zoneId, 1);
	}
}
