using UnityEngine;

/// <summary>
/// The race timer on the MAIN object. It counts down in game time, so a pause freezes it, shows
/// the time left while it runs, and calls GameController.TimeIsOut once when it reaches zero.
/// </summary>
public class Timer : MonoBehaviour
{
	private GameController gameCtrl;
	private GUIController guiCtrl;
	private float timeLeft;
	private bool isRunning;

	void Awake()
	{
		gameCtrl = GetComponent<GameController>();
		guiCtrl = GetComponent<GUIController>();
	}

	void Update()
	{
		if ( isRunning )
		{
			timeLeft -= Time.deltaTime;

			if ( timeLeft <= 0 )
			{
				timeLeft = 0;
				isRunning = false;

				gameCtrl.TimeIsOut();
			}

			guiCtrl.ShowTimer(timeLeft.ToString("0"));
		}
	}

	public void StartTimer(float seconds)
	{
		timeLeft = seconds;
		isRunning = true;
	}

	/// <summary>
	/// Counts down from the level's timeToWin.
	/// </summary>
	public void StartTimer()
	{
		StartTimer(gameCtrl.timeToWin);
	}

	public void StopTimer()
	{
		isRunning = false;
	}
}
