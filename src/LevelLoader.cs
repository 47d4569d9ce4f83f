/*
 * Loads the next scene after a 2.1 second delay, choosing either levelName or the name saved under
 * "playerLevel". AdsManager can cancel the timed load while an ad is showing and trigger it
 * afterwards.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

	public bool readLevelFromPrefs;
	public string levelName;
	
	// Use this for initialization
	void Start () {
		// Invoke runs on scaled time, so a zero timeScale left by an earlier scene would stall the
		// load.
		Time.timeScale = 1;
		Invoke ("LoadLevel",2.1f);
	}
	void LoadLevel(){
		if(!readLevelFromPrefs){
			Application.LoadLevel(levelName);
		}else{
			levelName = "menu";
			if(PlayerPrefs.HasKey("playerLevel")){
				levelName = PlayerPrefs.GetString("playerLevel");
			}
			Application.LoadLevel(levelName);
		}
	}
	
	public void WaitAds(bool wait){
		if(wait){
			CancelInvoke("LoadLevel");
		}else{
			// Loads right away instead of waiting out what remains of the delay.
			LoadLevel();
		}
	}
}
