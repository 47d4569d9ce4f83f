/*
 * Drives the garage and car-list scenes through the GameTest harness, which resets the engine,
 * gives every ad network an ad and captures console output before each test. Each test seeds
 * PlayerPrefs, runs text commands in order and checks which objects exist, label texts, saved
 * prefs and the printed ad lines.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GarageTests : GameTest
{
	[Fact]
	public void GarageWrapsShowsALockedCarWithItsPriceAndSellsItForExactlyThePrice()
	{
		// 500 turns into a Money of "0" after Car1 is bought, so the test fixes Car1's price at
		// exactly 500.
		PlayerPrefs.SetInt("PlayerMoney", 500);
		Run("load garage");

		Assert.True(Find("Car0"));
		Assert.False(Find("SelectButton"));

		// Prev from the first car wraps round to the last one, Car2.
		Run("send MAIN OnBtnPrev");

		Assert.True(Find("Car2"));
		Assert.Equal("Price: 2000", TextOf("PriceLabel"));
		Assert.True(Find("BuyButton"));
		Assert.True(Find("LockIcon"));
		Assert.False(Find("SelectButton"));

		// Two Nexts go Car2 → Car0 → Car1, then the buy spends the whole 500.
		Run("send MAIN OnBtnNext", "send MAIN OnBtnNext", "send MAIN OnBtnBuy");

		Assert.True(Find("Car1"));
		Assert.Equal("0", TextOf("Money"));
		Assert.False(Find("LockIcon"));
		Assert.True(Find("SelectButton"));

		// Reloading the scene and stepping to Car1 shows the unlock outlived the scene.
		Run("load garage", "send MAIN OnBtnNext");

		Assert.False(Find("LockIcon"));
	}

	[Fact]
	public void TooLittleMoneyShowsTheNoMoneyBannerForFiveSeconds()
	{
		// One coin short of Car1's price.
		PlayerPrefs.SetInt("PlayerMoney", 499);
		Run("load garage", "send MAIN OnBtnNext", "send MAIN OnBtnBuy", "wait 4.9");

		Assert.True(Find("NoMoney"));
		Assert.True(Find("LockIcon"));
		Assert.Equal(499, PlayerPrefs.GetInt("PlayerMoney"));

		Run("wait 0.2");

		Assert.False(Find("NoMoney"));
	}

	[Fact]
	public void SelectSavesTheCarAndGoesToTheMenuAfterASecondAndEscapeGoesAtOnce()
	{
		PlayerPrefs.SetInt("Car2Open", 1);
		// Car2Open unlocks Car2 without a purchase; after 0.9 s the scene must still be the
		// garage, and by 1.1 s the menu.
		Run("load garage", "send MAIN OnBtnPrev", "send MAIN OnBtnSelect", "wait 0.9");

		Assert.Equal(2, PlayerPrefs.GetInt("SelectedCarIndex"));
		Assert.False(Find("SelectButton"));
		Assert.Equal("garage", Scene);

		Run("wait 0.2");

		Assert.Equal("menu", Scene);

		Run("load garage", "key Escape");

		Assert.Equal("menu", Scene);
	}

	[Fact]
	public void FreeCoinsPlayARewardVideoFromEachNetworkInTurnAndAddAThousand()
	{
		// The boot scene is loaded first so the ad manager exists; starting from no money, three
		// presses at 1000 each give 3000.
		Run("load boot", "load garage", "send MAIN OnBtnFreeCoins", "send MAIN OnBtnFreeCoins", "send MAIN OnBtnFreeCoins");

		Assert.Equal("3000", TextOf("Money"));
		Assert.Equal(new[] {
			"AdColony: rewarded video in adcolonyZoneV4VC_GP",
			"Unity Ads: rewarded video in unityadsZoneV4VC_GP",
			"Chartboost: rewarded video at Default" }, Lines("rewarded video"));
	}

	[Fact]
	public void FreeCoinsFallBackToAnotherNetworkAndGiveNothingWithoutAnAd()
	{
		Run("load boot", "load garage");
		// With AdColony empty, the first press falls through to Unity Ads.
		AdColony.hasAd = false;
		Run("send MAIN OnBtnFreeCoins");
		// With AdColony still empty, no network has an ad, so the second press prints nothing and
		// the money stays 1000.
		Chartboost.hasAd = Advertisement.hasAd = false;
		Run("send MAIN OnBtnFreeCoins");

		Assert.Equal(new[] { "Unity Ads: rewarded video in unityadsZoneV4VC_GP" }, Lines("rewarded video"));
		Assert.Equal("1000", TextOf("Money"));
	}

	[Fact]
	public void CarListWrapsShowsThePadlockByTheLockAndChoosesTheCarForTheRace()
	{
		// The car list wraps like the garage but marks a locked car with Padlock and hides Select.
		Run("load cars", "send CarList PrevCar");

		Assert.True(Find("Car2"));
		Assert.True(Find("Padlock"));
		Assert.False(Find("Select"));

		Run("send CarList NextCar", "send CarList NextCar");

		// Only the current car exists, so Car0 is gone once Car1 shows.
		Assert.True(Find("Car1"));
		Assert.False(Find("Car0"));
		Assert.False(Find("Padlock"));
		Assert.True(Find("Select"));

		Run("send CarList ChooseCar");

		Assert.Equal("menu", Scene);

		// The chosen car spawns at the start point (0, 0, -5).
		Run("load level1");

		Assert.Equal(new Vector3(0f, 0f, -5f), Find("Car1").transform.position);

		Run("load cars");

		Assert.True(Find("Car1"));
	}
}
