/*
 * Checks boot setup, the menu buttons, level locking, the loading screen's delay and how
 * AdsManager spaces out and rotates ads. Output is mostly checked through printed lines. Ad timing
 * is moved on with "wait" commands, and the network flags are switched between calls.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootSetsUpTheNetworksOfItsMarketLoadsTheMenuAndKeepsOneAdsManager()
	{
		Run("load boot");

		Assert.Equal("menu", Scene);
		Assert.Contains("AdColony: configured adcolonyAppId_GP with zones adcolonyZone_GP, adcolonyZoneV4VC_GP", Printed);
		Assert.Contains("Unity Ads: initialized unityadsGameId_GP", Printed);
		Assert.True(AdsManager.Instance);

		// A second boot must leave exactly one AdsManager object.
		Run("load boot");

		Assert.Single(Engine.Objects, o => o.name == "AdsManager");
	}

	[Fact]
	public void AmazonTakesItsOwnIdsWithoutUnityAdsAndTriesOurGamesThroughMoreApps()
	{
		// The scene is loaded directly so the market can be switched before any time passes; the
		// Amazon ids can only appear if network setup runs during the 0.02 s wait after that.
		Engine.Load("boot");
		AdsManager.Instance.market = Market.Amazon;
		Run("wait 0.02", "send MainMenu OnBtnTryOurGames");

		Assert.Contains("AdColony: configured adcolonyAppId_Amazon", Printed);
		Assert.DoesNotContain("Unity Ads", Printed);
		Assert.Contains("Chartboost: more apps", Printed);
		Assert.DoesNotContain("OpenURL", Printed);
	}

	[Theory]
	[InlineData("OnBtnPlay", "levels")]
	[InlineData("OnBtnFreeRide", "freeride")]
	[InlineData("OnBtnGarage", "garage")]
	public void MenuButtonsSwapTheMenuCanvasForTheLoadingCanvasAndLoadTheirScenes(string button, string scene)
	{
		Run("load menu");
		// The canvas is fetched before the click because Find returns nothing for a hidden object,
		// and its activeSelf is checked afterwards.
		GameObject menuCanvas = Find("MenuCanvas");

		Find("MainMenu").SendMessage(button);

		Assert.False(menuCanvas.activeSelf);
		Assert.True(Find("LoadingCanvas"));
		// The target scene is loaded only after a short wait, not at once.
		Run("wait 0.02");
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void MenuLinksOpenTheirPagesAnEmptyOneOnlyLogsAndExitQuitsFromItsDialog()
	{
		// Of the six buttons only Rate, Fb and TryOurGames open pages; Vk has no link and only
		// logs, More goes to Chartboost, and Exit opens a dialog without quitting.
		Run("load boot", "send MainMenu OnBtnRate", "send MainMenu OnBtnVk", "send MainMenu OnBtnFb",
			"send MainMenu OnBtnTryOurGames", "send MainMenu OnBtnMore", "send MainMenu OnBtnExit");

		Assert.Equal(new[] {
			"OpenURL https://play.google.com/store/apps/details?id=com.example.racing",
			"OpenURL https://www.facebook.com/example.racing",
			"OpenURL https://play.google.com/store/apps/developer?id=Racing+Studio" }, Lines("OpenURL"));
		Assert.Contains("Social Group Link not defined", Printed);
		Assert.Contains("Chartboost: more apps at Default", Printed);
		Assert.True(Find("DialogExit"));
		Assert.False(Engine.HasQuit);

		Run("send MainMenu OnBtnExitOk");

		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void LevelIsLockedUntilItsOpeningLevelIsCompletedAndItsButtonLoadsIt()
	{
		// level1 is always open; level2 stays locked until level1_completed is saved.
		Run("load levels");

		Assert.True(Find("level1Button").GetComponent<Button>().interactable);
		Assert.False(Find("level1Locker"));
		Assert.False(Find("level2Button").GetComponent<Button>().interactable);
		Assert.True(Find("level2Locker"));

		PlayerPrefs.SetInt("level1_completed", 1);
		Run("load levels");

		Assert.True(Find("level2Button").GetComponent<Button>().interactable);
		Assert.False(Find("level2Locker"));

		// The level index counts from zero, so 1 loads level2.
		Run("send SelectLevel OnBtnLevel 1");

		Assert.Equal("level2", Scene);
	}

	[Fact]
	public void LoadingLoadsTheSavedLevelAfterItsDelayOrTheMenuWhenNoneIsSaved()
	{
		// With no saved level, the scene is still "loading" at 2 s and "menu" by 2.2 s.
		Run("load loading", "wait 2");
		Assert.Equal("loading", Scene);
		Run("wait 0.2");
		Assert.Equal("menu", Scene);

		PlayerPrefs.SetString("playerLevel", "level2");
		Run("load loading", "wait 2.2");

		Assert.Equal("level2", Scene);
	}

	[Fact]
	public void InterstitialOnTheLoadingScreenLoadsTheLevelAsSoonAsItCloses()
	{
		// The 10.1 s wait gets past the ad cooldown before the loading scene opens.
		Run("load boot", "wait 10.1", "load loading");

		AdsManager.Instance.ShowAds(Location.Loading);
		Run("wait 0.02");

		Assert.Contains("Chartboost: interstitial at Default", Printed);
		// The menu is already loaded 0.02 s after the interstitial, well before the loading
		// screen's 2 s delay.
		Assert.Equal("menu", Scene);
	}

	/// <summary>
	/// Trace: the first call falls inside the cooldown and the Garage call is blocked by its flag.
	/// The next MainMenu call shows AdColony and the one after it falls in the new cooldown. Each
	/// later call 10.1 s apart moves to the next network: Unity Ads, Chartboost, then AdColony
	/// again.
	/// </summary>
	[Fact]
	public void AdsWaitForTheCooldownAndTheirLocationFlagThenTakeTurnsOverTheNetworks()
	{
		Run("load boot");
		AdsManager ads = AdsManager.Instance;
		ads.adsInGarage = false;

		ads.ShowAds(Location.MainMenu);
		Run("wait 10.1");
		ads.ShowAds(Location.Garage);
		ads.ShowAds(Location.MainMenu);
		ads.ShowAds(Location.MainMenu);
		for ( int i = 0; i < 3; i++ )
		{
			Run("wait 10.1");
			ads.ShowAds(Location.MainMenu);
		}

		Assert.Equal(new[] {
			"AdColony: video in adcolonyZone_GP",
			"Unity Ads: video",
			"Chartboost: interstitial at Main Menu",
			"AdColony: video in adcolonyZone_GP" }, Lines(": video", ": interstitial"));
	}

	[Fact]
	public void ThreeFailedMainMenuLoadsMoveTheTurnOn()
	{
		Run("load boot", "wait 10.1");
		Chartboost.hasAd = AdColony.hasAd = Advertisement.hasAd = false;
		for ( int i = 0; i < 3; i++ )
		{
			AdsManager.Instance.ShowAds(Location.MainMenu);
		}
		AdColony.hasAd = Advertisement.hasAd = true;

		// After three failed MainMenu loads the turn has passed from AdColony to Unity Ads, so
		// Unity plays although AdColony has an ad again.
		AdsManager.Instance.ShowAds(Location.MainMenu);

		Assert.Contains("Unity Ads: video", Printed);
		Assert.DoesNotContain("AdColony: video", Printed);
	}
}
