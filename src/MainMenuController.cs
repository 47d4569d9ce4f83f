/*
 * Handles the main menu buttons. Play, free ride and garage switch to the loading canvas and then
 * load their scene. Exit opens a confirmation dialog, and only OnBtnExitOk quits. More games and
 * "try our games" go through AdsManager.Instance and do nothing if there is none. Rate and the
 * social links open a URL only when one is set.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public string playLevel;
	public string freeRideLevel;
	public string garageLevel;
	public string bundleIdentifier;
	public string vkLink;
	public string fbLink;
	[Space(5)]
	public GameObject menuCanvas;
	public GameObject loadingCanvas;
	public GameObject dialogExit;
	
	public void OnBtnPlay(){
		LoadingScreen ();
		Application.LoadLevel(playLevel);
	}

	public void OnBtnMore(){
		if(AdsManager.Instance){
			AdsManager.Instance.ShowMoreGames();
		}
	}
	
	public void OnBtnRate(){
		// The store URL is built from bundleIdentifier, and it opens only when that identifier is
		// non-empty.
		if(bundleIdentifier != string.Empty && !bundleIdentifier.Equals(string.Empty)){
			Application.OpenURL("https://play.google.com/store/apps/details?id="+bundleIdentifier);	
		}else {
			Debug.Log("Google Play Game Link not defined");
		}
	}
	
	public void OnBtnGarage(){
		LoadingScreen ();
		Application.LoadLevel(garageLevel);
	}
	
	public void OnBtnExit(){
		dialogExit.SetActive (true);
	}
	
	public void OnBtnTryOurGames(){
		if(AdsManager.Instance){			
			AdsManager.Instance.TryOurGames();
		}
	}
	
	public void OnBtnExitOk(){
		Application.Quit ();
	}

	public void OnBtnFreeRide(){
		LoadingScreen ();
		Application.LoadLevel(freeRideLevel);
	}
	
	public void OnBtnVk(){
		if(vkLink != string.Empty && !vkLink.Equals(string.Empty)){
			Application.OpenURL(vkLink);	
		}else {
			Debug.Log("Social Group Link not defined");
		}
	}
	
	public void OnBtnFb(){
		if(fbLink != string.Empty && !fbLink.Equals(string.Empty)){
			Application.OpenURL(fbLink);
		}else {
			Debug.Log("Social Group Link not defined");
		}
	}

	/// <summary>
	/// Hides the menu and shows the loading canvas before the synchronous scene load starts.
	/// </summary>
	private void LoadingScreen(){
		menuCanvas.SetActive (false);
		loadingCanvas.SetActive (true);
	}
}
