/*
 * Manages ads as a single persistent instance. Start picks the market's AdColony and Unity Ads
 * IDs, sets up both networks and can then load the next scene. Update counts down a delay, and
 * ShowAds shows nothing until that delay has run out. At the main menu and garage it rotates
 * between the three networks, falling back to the others; other locations use a Chartboost
 * interstitial. Chartboost callbacks restart the delay, rotate the network after repeated load
 * failures, and pause or resume any LevelLoader. ShowAdsReward keeps its own rotation for rewarded
 * videos.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;

public enum Market{
	GooglePlay,
	Amazon,
	AppStore
}

public enum Location{
	MainMenu,
	Garage,
	Loading,
	Pause,
	MissionEnd,
	InGame
}

// In rotation order: AdsManager turns to the next network by adding one.
public enum Ads{
	AdColony,
	UnityAds,
	Chartboost
}

public class AdsManager : MonoBehaviour {
	public Market market;
	public string pubLink;
	public string bundleVersion;
	public string adcolonyAppId_GP;
	public string adcolonyZone_GP;
	public string adcolonyZoneV4VC_GP;
	public string adcolonyAppId_Amazon;
	public string adcolonyZone_Amazon;
	public string adcolonyZoneV4VC_Amazon;
	public string adcolonyAppId_AppStore;
	public string adcolonyZone_AppStore;
	public string adcolonyZoneV4VC_AppStore;
	[Space(5)]
	public string unityadsGameId_GP;
	public string unityadsZoneV4VC_GP;
	public string unityadsGameId_AppStore;
	public string unityadsZoneV4VC_AppStore;
	[Space(5)]
	public bool adsInMainMenu;
	public bool adsInGarage;
	public bool adsInLoading;
	public bool adsAtPause;
	public bool adsAtMissionEnd;
	public bool adsInGame;
	public float delayBetweenAds;
	public bool autoLoadNextScene;
	public string levelName;
	/// <summary>
	/// Network tried first by ShowThreeAdsType. ResetAdsTimer advances it after a shown ad, and
	/// didFailToLoadInterstitial advances it after three failed loads.
	/// </summary>
	private Ads curAdsId;
	/// <summary>
	/// Network tried first by ShowAdsReward; it is advanced on every call.
	/// </summary>
	private Ads curAdsV4VCId;
	private string adcolonyAppId;
	private string adcolonyZone;
	private string adcolonyZoneV4VC;
	private string unityadsGameId;
	private string unityadsZoneV4VC;
	/// <summary>
	/// Gate for ShowAds. It is set by Update once timeToShowAdsDelay drops below zero and cleared
	/// whenever an ad is shown.
	/// </summary>
	private bool itsTimeToShowAds;
	private float timeToShowAdsDelay;
	/// <summary>
	/// Counts failed Chartboost interstitial loads at CBLocation.MainMenu since the last shown ad
	/// or rotation.
	/// </summary>
	private int fail;

	static AdsManager instance = null;

	public static AdsManager Instance {
		get { return instance; }
		private set {}
	}

	// Use this for initialization
	void Awake () {
		// Keeps one manager across scenes; any later copy destroys its own GameObject at once.
		if(AdsManager.Instance){
			DestroyImmediate(gameObject);
			
		}else{
			DontDestroyOnLoad(gameObject);
 			instance = this;
		}
	}

	/// <summary>
	/// Chartboost events are static, so these handlers are removed again in OnDisable.
	/// </summary>
	void OnEnable(){
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;

		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	void OnDisable(){
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;

		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}

	// Use this for initialization
	void Start () {
		//Adcolony config
		AdColony.OnV4VCResult = OnV4VCResult;

		//Set Adcolony Zones & Ad Unity Game ID 
		switch(market){
		case Market.GooglePlay:
			adcolonyAppId = adcolonyAppId_GP;
			adcolonyZone = adcolonyZone_GP;
			adcolonyZoneV4VC = adcolonyZoneV4VC_GP;

			unityadsGameId = unityadsGameId_GP;
			unityadsZoneV4VC = unityadsZoneV4VC_GP;
			break;
		// No Unity Ads IDs are set here; MarketUsingUnityAds is false for Amazon, so every use of
		// those IDs is skipped.
		case Market.Amazon:
			adcolonyAppId = adcolonyAppId_Amazon;
			adcolonyZone = adcolonyZone_Amazon;
			adcolonyZoneV4VC = adcolonyZoneV4VC_Amazon;
			break;
		case Market.AppStore:
			adcolonyAppId = adcolonyAppId_AppStore;
			adcolonyZone = adcolonyZone_AppStore;
			adcolonyZoneV4VC = adcolonyZoneV4VC_AppStore;

			unityadsGameId = unityadsGameId_AppStore;
			unityadsZoneV4VC = unityadsZoneV4VC_AppStore;
			break;
		}

		//Initialize Unity Ads
		if(MarketUsingUnityAds() && unityadsGameId != null && !unityadsGameId.Equals(string.Empty)){
			// Unity Ads is only initialized for a market that uses it and with a non-empty game
			// ID.
			Advertisement.Initialize (unityadsGameId);
		}

		//Initialize Adcolony
		if(adcolonyAppId != null && !adcolonyAppId.Equals(string.Empty)){				
			AdColony.Configure (bundleVersion, adcolonyAppId, adcolonyZone, adcolonyZoneV4VC);
		}

		// The first ad can appear only after delayBetweenAds seconds have passed.
		timeToShowAdsDelay = delayBetweenAds;

		if(autoLoadNextScene){
			// The manager survives this load because Awake marked it DontDestroyOnLoad.
			Application.LoadLevel(levelName);
		}

		// Caches the more-apps page ahead of time for ShowMoreGames.
		Chartboost.cacheMoreApps(CBLocation.Default);

	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so the countdown stops while Time.timeScale is zero. With
		// delayBetweenAds 30, the gate opens about 30 seconds after the last reset.
		if(!itsTimeToShowAds){
			timeToShowAdsDelay -= Time.deltaTime;

			if(timeToShowAdsDelay < 0){
				itsTimeToShowAds = true;
			}
		}
	}

	/// <summary>
	/// Does nothing until the delay has expired. The last four locations do not reset the timer
	/// here; didDisplayInterstitial restarts it once Chartboost actually shows the interstitial.
	/// </summary>
	public void ShowAds(Location loc){

		if(itsTimeToShowAds){

			switch(loc){
				case Location.MainMenu:
					if(adsInMainMenu){
						ShowThreeAdsType();
					}
					break;
				case Location.Garage:
					if(adsInGarage){
						ShowThreeAdsType();
					}
					break;
				case Location.Loading:
					if(adsInLoading){
						Chartboost.showInterstitial(CBLocation.Default);
					}
					break;
				case Location.Pause:
					if(adsAtPause){
						Chartboost.showInterstitial(CBLocation.Default);
					}
					break;
				case Location.MissionEnd:
					if(adsAtMissionEnd){
						Chartboost.showInterstitial(CBLocation.Default);
					}
					break;
				case Location.InGame:
					if(adsInGame){
						Chartboost.showInterstitial(CBLocation.Default);
					}
					break;
			}

		}

	}
		

	/// <summary>
	/// Tries the network at curAdsId first, then the others. The AdColony and Unity Ads branches
	/// reset the timer themselves. The Chartboost fallback uses CBLocation.MainMenu, so its display
	/// rotates through ResetAdsTimer, and its failed loads count in fail. Example: curAdsId is
	/// UnityAds, Unity Ads is not ready but AdColony is, so AdColony plays and curAdsId moves on to
	/// Chartboost.
	/// </summary>
	void ShowThreeAdsType(){
		switch(curAdsId){
		case Ads.AdColony:
			if(AdColony.IsVideoAvailable(adcolonyZone)){
				AdColony.ShowVideoAd(adcolonyZone);
				ResetAdsTimer();
			}else if(MarketUsingUnityAds() && Advertisement.IsReady()){
				Advertisement.Show();
				ResetAdsTimer();
			}else{
				Chartboost.showInterstitial(CBLocation.MainMenu);
			}
			break;
		case Ads.UnityAds:
			if(MarketUsingUnityAds() && Advertisement.IsReady()){
				Advertisement.Show();
				ResetAdsTimer();
			}else if(AdColony.IsVideoAvailable(adcolonyZone)){
				AdColony.ShowVideoAd(adcolonyZone);
				ResetAdsTimer();
			}else{
				Chartboost.showInterstitial(CBLocation.MainMenu);
			}				
			break;
		case Ads.Chartboost:
			Chartboost.showInterstitial(CBLocation.MainMenu);
			break;
		}
	}

	public void ShowMoreGames(){
		Chartboost.showMoreApps (CBLocation.Default);
	}
		
	/// <summary>
	/// Returns true when a rewarded video was started on any network. Whenever another network is
	/// chosen, or none is ready, a Chartboost rewarded video is cached so it can serve a later
	/// call.
	/// </summary>
	public bool ShowAdsReward(){
		bool available = false;

		switch(curAdsV4VCId){
		case Ads.AdColony:
			if(AdColony.IsV4VCAvailable(adcolonyZoneV4VC)){
				available = true;
				AdColony.OfferV4VC(true,adcolonyZoneV4VC);

				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

			}else if(MarketUsingUnityAds() && UnityAdsHelper.IsReady(unityadsZoneV4VC)){
				available = true;
				UnityAdsHelper.ShowAd(unityadsZoneV4VC,RewardUser);
	
				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

			}else if(Chartboost.hasRewardedVideo(CBLocation.Default)){
				available = true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			}else{
				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

				available = false;
			}
			break;
		case Ads.UnityAds:
			if(MarketUsingUnityAds() && UnityAdsHelper.IsReady(unityadsZoneV4VC)){
				available = true;
				UnityAdsHelper.ShowAd(unityadsZoneV4VC,RewardUser);

				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

			}else if(AdColony.IsV4VCAvailable(adcolonyZoneV4VC)){
				available = true;
				AdColony.OfferV4VC(true,adcolonyZoneV4VC);

				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

			}else if(Chartboost.hasRewardedVideo(CBLocation.Default)){
				available = true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			}else{
				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

				available = false;
			}
			break;
		case Ads.Chartboost:
			if(Chartboost.hasRewardedVideo(CBLocation.Default)){
				available = true;
				Chartboost.showRewardedVideo(CBLocation.Default);
			}else if(MarketUsingUnityAds() && UnityAdsHelper.IsReady(unityadsZoneV4VC)){
				available = true;
				UnityAdsHelper.ShowAd(unityadsZoneV4VC,RewardUser);

				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

			}else if(AdColony.IsV4VCAvailable(adcolonyZoneV4VC)){
				available = true;
				AdColony.OfferV4VC(true,adcolonyZoneV4VC);

				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);

			}else{
				if(!Chartboost.hasRewardedVideo(CBLocation.Default))
					Chartboost.cacheRewardedVideo(CBLocation.Default);
				
				available = false;
			}
			break;
		}
		// Advances even when nothing played, so the next call starts with the next network.
		curAdsV4VCId = curAdsV4VCId + 1;
		if(curAdsV4VCId > Ads.Chartboost){
			curAdsV4VCId = Ads.AdColony;
		}

		return available;
	}
		
	/// <summary>
	/// Grants the reward through a GarageController on the object tagged MAIN in the current scene.
	/// </summary>
	void RewardUser(){
		GameObject.FindGameObjectWithTag("MAIN").GetComponent<GarageController>().FreeCoinsReward();
	}

	/// <summary>
	/// Only success is used; name and amount are ignored.
	/// </summary>
	void OnV4VCResult(bool success,string name,int amount){
		if(success){
			RewardUser();
		}
	}

	void didCloseInterstitial(CBLocation location) {
		WaitAds(false);
	}

	/// <summary>
	/// A display at CBLocation.MainMenu comes from ShowThreeAdsType, so it also rotates the
	/// network. Other locations only restart the delay and keep the rotation.
	/// </summary>
	void didDisplayInterstitial(CBLocation location){
		WaitAds(true);

		if(location == CBLocation.MainMenu){
			ResetAdsTimer();
		}else{
			itsTimeToShowAds = false;
			timeToShowAdsDelay = delayBetweenAds;
		}
	}

	void didClickInterstitial(CBLocation location) {
		WaitAds(false);
	}

	void didCompleteRewardedVideo(CBLocation location,int reward){
		RewardUser ();
	}

	/// <summary>
	/// Only main-menu failures count. Example: with curAdsId at Chartboost, three failures without
	/// a shown ad in between reset fail to 0 and wrap curAdsId to AdColony.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error){
		if(location == CBLocation.MainMenu){
			fail++;
			if(fail == 3){
				fail = 0;

				curAdsId = curAdsId + 1;

				if(curAdsId > Ads.Chartboost){
					curAdsId = Ads.AdColony;
				}
			}
		}
	}

	/// <summary>
	/// Holds a scene load while an interstitial is on screen and resumes it on close or click; this
	/// has no effect when the scene has no LevelLoader.
	/// </summary>
	void WaitAds(bool wait){
		LevelLoader loader = GameObject.FindObjectOfType<LevelLoader> ();
		if(loader){
			loader.WaitAds (wait);
		}
	}

	void ResetAdsTimer(){
		curAdsId = curAdsId + 1;
		if(curAdsId > Ads.Chartboost){
			curAdsId = Ads.AdColony;
		}

		itsTimeToShowAds = false;
		timeToShowAdsDelay = delayBetweenAds;
		fail = 0;
	}

	/// <summary>
	/// True for GooglePlay and AppStore and false for Amazon; every Unity Ads call is guarded by
	/// it.
	/// </summary>
	bool MarketUsingUnityAds(){
		if(market == Market.GooglePlay || market == Market.AppStore){
			return true;
		}
		return false;
	}

	/// <summary>
	/// On GooglePlay this opens pubLink; on the other markets it shows the Chartboost more-apps
	/// page.
	/// </summary>
	public void TryOurGames(){
		if(market == Market.GooglePlay){
			Application.OpenURL (pubLink);
		}else if(instance){
			instance.ShowMoreGames ();
		}
	}
}
