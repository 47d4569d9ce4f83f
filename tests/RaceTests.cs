/*
 * Plays level1 and the free-ride scene through commands that move cars, fire trigger entries and
 * advance time. It checks the countdown, checkpoint money, position ranking, wrong-way warning,
 * pause, win and lose panels, and car visuals. Money earned in a race is read back in the garage.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void RaceFromCountdownThroughCheckpointsToAWinWhoseRewardReachesTheGarage()
	{
		PlayerPrefs.SetInt("SelectedCarIndex", 1);
		Run("load level1");

		Assert.Equal(new Vector3(0f, 0f, -5f), Find("Car1").transform.position);
		Assert.False(Find("Car0"));
		Assert.Equal("Finish First", TextOf("Target"));
		// The countdown starts at "4", with StopBox0 holding the car.
		Assert.Equal("4", Find("Countdown").GetComponent<GUIText>().text);
		Assert.True(Find("StopBox0"));

		// By 3.6 s the race has started: the stop box is gone, the pedals read full throttle and
		// full reverse, and the 60 s timer shows.
		Run("wait 3.6");

		Assert.Equal("GO !!!", Find("Countdown").GetComponent<GUIText>().text);
		Assert.False(Find("StopBox0"));
		Assert.Equal(1f, Find("CarAccelerator").GetComponent<AxisTouchButton>().axisValue);
		Assert.Equal(-1f, Find("CarBrakePedal").GetComponent<AxisTouchButton>().axisValue);
		Assert.Equal("60", TextOf("Time"));

		Run("wait 1.5", "enter StartLine CarCollider");

		Assert.False(Find("Target"));
		Assert.Equal("Go", TextOf("ExpandingMessage(Clone)"));

		Run("move Car1 0 0 100", "enter Waypoint0 CarCollider", "enter Checkpoint1 CarCollider");

		Assert.Equal("+100", TextOf("FloatingMessage(Clone)"));
		Assert.Equal("100", TextOf("Money"));
		// After one checkpoint the finish line does not exist yet; it is entered only after the
		// second checkpoint.
		Assert.Null(Find("FinishLine"));

		Run("move Car1 0 0 200", "enter Waypoint1 CarCollider", "enter Checkpoint2 CarCollider",
			"move Car1 0 0 300", "enter Waypoint2 CarCollider", "wait 0.5", "enter FinishLine CarCollider", "wait 1.1");

		Assert.True(Find("WinPanel"));
		Assert.False(Find("LosePanel"));
		// 700 is 200 from the two checkpoints plus 500 for the win.
		Assert.Equal("700", TextOf("Money"));
		Assert.True(PlayerPrefs.HasKey("level1_completed"));

		Run("load garage");

		Assert.Equal("700", TextOf("Money"));
	}

	[Fact]
	public void BehindTheAICarAtTheFinishLosesAndATimerThatRunsOutLosesToo()
	{
		// The player car never moves, so the AI is ahead at the finish; Checkpoint1 entered twice
		// pays once, which gives 200.
		Run("load level1", "wait 1.1", "enter Checkpoint1 CarCollider", "enter Checkpoint1 CarCollider",
			"enter Checkpoint2 CarCollider", "enter FinishLine CarCollider", "wait 1.1");

		Assert.Equal("200", TextOf("Money"));
		Assert.Equal("You Lose", TextOf("LoseMessage"));
		Assert.False(Find("WinPanel"));

		// After the restart and 2.2 s of loading, 63.3 s of the new race is not yet a loss, but
		// 63.5 s is.
		Run("send Timer OnBtnRestart", "wait 2.2", "wait 63.3");

		Assert.False(Find("LosePanel"));

		Run("wait 0.2");

		Assert.Equal("Time is Out", TextOf("LoseMessage"));
		Assert.Equal("0", TextOf("Time"));
	}

	[Fact]
	public void PositionsRankByWaypointsThenDistanceAndGoingTheWrongWayWarnsAfterTwoSeconds()
	{
		Run("load level1", "wait 1.1");

		// Two racers; the player starts second.
		Assert.Equal("2 /2", TextOf("Position"));

		Run("move Car0 0 0 95", "wait 0.5");

		Assert.Equal("1 /2", TextOf("Position"));

		// The AI passing a waypoint ranks it first even though the player is farther along.
		Run("enter Waypoint0 CarColliderAI", "wait 0.5");

		Assert.Equal("2 /2", TextOf("Position"));

		// Back by 10 every half second: no warning within 1.5 s, the warning well after 2 s.
		for ( int z = 85; z > 30; z -= 10 )
		{
			// Each step goes back 10 over 0.48 s: up to z 65 (about 1.4 s) there is no warning,
			// and from z 35 (about 2.4 s) the warning shows.
			Run("move Car0 0 0 " + z, "wait 0.48");
			if ( z >= 65 || z <= 35 )
			{
				Assert.Equal(z <= 35, (bool)Find("WrongWay"));
			}
		}

		// Moving forward again clears the warning.
		Run("move Car0 0 0 50", "wait 0.5");

		Assert.False(Find("WrongWay"));

		Run("move Car0 100 0 100", "send Car0 LookAtCheckpoint");

		// (0, -0.707, 0, 0.707) is a turn of -90° about the vertical axis.
		Assert.Equal("(0, -0.707, 0, 0.707)", Find("Car0").transform.rotation.ToString());
	}

	[Fact]
	public void PauseFreezesTimeAndSoundUntilContinueAndItsButtonsRestartOrLeave()
	{
		Run("load level1", "wait 4", "key Escape");
		string time = TextOf("Time");

		Assert.True(Find("PausePanel"));
		Assert.False(Find("PauseButton"));
		Assert.True(AudioListener.pause);

		// The time label stays the same across 10 s of pause.
		Run("wait 10");

		Assert.Equal(time, TextOf("Time"));

		Run("send Timer OnBtnContinue");

		Assert.False(Find("PausePanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);

		// Restart from pause resets timeScale to 1 before the loading scene, and the loading delay
		// then runs to level1.
		Run("send Timer OnBtnPause", "send Timer OnBtnRestart");

		Assert.Equal("loading", Scene);
		Assert.Equal(1f, Time.timeScale);

		Run("wait 2.2");

		Assert.Equal("level1", Scene);

		Run("send Timer OnBtnPause", "send Timer OnBtnMenu");

		Assert.Equal("menu", Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FreeRidePutsTheChosenCarAtTheStartWithNoTimerOrMoneyAndPauses()
	{
		PlayerPrefs.SetInt("SelectedCarIndex", 2);
		// 70 s is longer than a race timer would allow, yet nothing is lost and no timer or money
		// shows.
		Run("load freeride", "wait 70");

		Assert.Equal(new Vector3(0f, 0f, -5f), Find("Car2").transform.position);
		Assert.Equal("", TextOf("Time"));
		Assert.Equal("", TextOf("Money"));
		Assert.False(Find("Target"));

		Run("key Escape");

		Assert.True(Find("PausePanel"));
	}

	[Fact]
	public void BrakesLightTheRearLightsCarSpeedSpinsTheWheelsAndASpinnerTurnsOnlyWhileVisible()
	{
		Run("load freeride", "send Car0 Brakes true");

		Assert.True(Find("BrakeLightLeft"));
		Assert.True(Find("BrakeLightRight"));

		Run("send Car0 Brakes false", "send Car0 CarSpeed 1", "wait 0.98");

		Assert.False(Find("BrakeLightLeft"));
		// (0.766, 0, 0, 0.643) is a turn of about 100° about the x axis after 0.98 s at speed 1.
		Assert.Equal("(0.766, 0, 0, 0.643)", Find("WheelLeft").transform.rotation.ToString());

		Run("load loading", "send LevelLoader WaitAds true", "wait 2.1");
		string still = Find("Spinner").transform.rotation.ToString();

		// Before it becomes visible, the spinner has not turned.
		Assert.Equal(Quaternion.identity.ToString(), still);

		Run("send Spinner OnBecameVisible", "wait 0.1");
		string turned = Find("Spinner").transform.rotation.ToString();

		Assert.NotEqual(still, turned);

		// Once invisible, the spinner keeps the rotation it had.
		Run("send Spinner OnBecameInvisible", "wait 0.1");

		Assert.Equal(turned, Find("Spinner").transform.rotation.ToString());
	}
}
