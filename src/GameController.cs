/*
 * Runs one race scene. Awake activates the car chosen in the garage at the start point, and Start
 * aims the camera and announces the target. Checkpoint and finish triggers then lead to a reward,
 * a win or a loss. The player's place arrives through SetPlayerPos. Pausing shrinks
 * Time.timeScale, and a win writes the completed key that the level menu reads. In free ride the
 * timer and money components are never fetched, so the timer and reward paths need isFreeRide
 * false.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	public bool isFreeRide = false;
	public Transform startPoint;
	public float timeToWin;
	public int rewardForCheckpoint;
	public int rewardForWin;
	public GameObject[] cars;
	public GameObject[] rivals;
	public string loadingScene;
	public string mainMenuScene;

	private GUIController guiCtrl;
	private GameObject curCar;
	private PlayerMoney playerMoney;
	private Timer timer;
	private bool isPause;
	private bool isGameOver;
	private int playerPosition;

	void Awake()
	{
		// LoadCar runs in Awake so that curCar is set before any Start, including
		// PositionSystem's, calls GetPlayerCar.
		LoadCar();
		
		guiCtrl = GetComponent<GUIController>();
		
		if ( !isFreeRide )
		{
			timer = GetComponent<Timer>();
			playerMoney = GetComponent<PlayerMoney>();
		}
	}

	void Start()
	{
		SetupCamera();

		if ( !isFreeRide )
		{
			// Display level target
			guiCtrl.SendMessage("ShowTarget", "Finish First");
		}
	}

	void StartTimer()
	{
		timer.StartTimer(timeToWin);

		guiCtrl.ShowExpandingMessage("Go");
	}

	void Update()
	{
		if ( Input.GetKeyDown(KeyCode.Escape) && !isGameOver )
		{
			SetPause();
		}
	}

	void SetupCamera()
	{
		GameObject mainCamera = null;

		try 
		{
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		}
		catch{}

		if ( mainCamera )
		{
			mainCamera.SendMessage("SetTarget", curCar.transform);
		}
	}

	public void SetPause()
	{
		isPause = !isPause;

		guiCtrl.Pause(isPause);

		if ( isPause )
		{
			PauseTime();
		}
		else
		{
			UnpauseTime();
		}
	}

	public void PauseTime()
	{
		// Time is slowed almost to a stop rather than to zero. WaitForSeconds and Time.deltaTime
		// scale with it, so timed effects and movement effectively freeze.
		Time.timeScale = 0.000000001f;

		AudioListener.pause = true;
	}

	public void UnpauseTime()
	{
		Time.timeScale = 1f;

		AudioListener.pause = false;
	}

	public void OnBtnContinue()
	{
		SetPause();
	}

	public void OnBtnRestart()
	{
		// timeScale and the audio pause are global and survive a scene load, so they are reset
		// before leaving.
		UnpauseTime();
		PlayerPrefs.SetString("playerLevel", Application.loadedLevelName);
		Application.LoadLevel(loadingScene);
	}

	public void OnBtnMenu()
	{
		UnpauseTime();
		Application.LoadLevel(mainMenuScene);
	}

	public void OnBtnPause()
	{
		if ( !isGameOver )
		{
			SetPause();
		}
	}
		
	void LoadCar()
	{
		// Written by the garage's select button; the value must be a valid index into cars.
		int index = PlayerPrefs.GetInt("SelectedCarIndex", 0);

		for( int i=0; i<cars.Length; i++ )
		{
			cars[i].SetActive(false);
		}

		curCar = cars[index];
		curCar.SetActive(true);
		curCar.transform.position = startPoint.position;
		curCar.transform.rotation = startPoint.rotation;
	}

	void CheckpointTriggered()
	{
		playerMoney.AddMoney(rewardForCheckpoint, false);

		guiCtrl.ShowFloatingMessage("+"+rewardForCheckpoint);
	}
	
	void FinishLineTriggered()
	{
		// Set first so that Escape and the pause button can no longer toggle pause during the
		// one-second result delay.
		isGameOver = true;

		timer.StopTimer();

		// Only first place wins. If SetPlayerPos was never called, the position stays 0 and the
		// race counts as lost.
		if ( playerPosition == 1 )
		{
			StartCoroutine("Winner");
		}
		else
		{
			StartCoroutine("Loser");
		}
	}

	IEnumerator Winner()
	{
		// The key is saved before the delay. SelectLevel unlocks a level whose openingLevel has
		// this key.
		PlayerPrefs.SetInt(Application.loadedLevelName+"_completed", 1);

		yield return new WaitForSeconds(1.0f);

		PauseTime();

		playerMoney.AddMoney(rewardForWin, false);

		guiCtrl.PlayerWin();

		if ( AdsManager.Instance )
		{
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	IEnumerator Loser()
	{
		yield return new WaitForSeconds(1.0f);

		PauseTime();

		guiCtrl.PlayerLose("You Lose");

		if ( AdsManager.Instance )
		{
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	public void TimeIsOut()
	{
		isGameOver = true;

		PauseTime();

		guiCtrl.PlayerLose("Time is Out");

		if ( AdsManager.Instance )
		{
			AdsManager.Instance.ShowAds(Location.MissionEnd);
		}
	}

	public void SetPlayerPos(int pos)
	{
		playerPosition = pos;
	}

	public Transform GetPlayerCar()
	{
		return curCar.transform;
	}
}
