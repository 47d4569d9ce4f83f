using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ranks the player and every AI-tagged car by the value CarPosition.Distance returns, and passes
/// each car its place. The ranking restarts every half second and is spread over several frames.
/// The same run compares the player's value with the previous one and, after two seconds of it
/// rising, shows the wrong-way sign.
/// </summary>
public class PositionSystem : MonoBehaviour
{
	private GameController gameCtrl;
	private GUIController guiCtrl;
	private float calcPosTime = 0;
	private List<float> dist = new List<float>();
	private float distance;
	private float wrongWayTime = 0;
	private bool isWrongWay = false;
	private Transform[] car;
	private float[] carDist;
	private float playerDistanceToNearCheckpoint;
	private int carCount;
	private Transform playerCar;
	private GameObject[] rivals;

	void Awake()
	{
		// The object tagged "MAIN" must carry both GameController and GUIController.
		GameObject mainObject = GameObject.FindGameObjectWithTag("MAIN");

		gameCtrl = mainObject.GetComponent<GameController>();
		guiCtrl = mainObject.GetComponent<GUIController>();
	}

	void Start()
	{
		// The first ranking runs after one second, and later ones run every 0.5 seconds.
		calcPosTime = 1f;

		playerCar = gameCtrl.GetPlayerCar();
		rivals = GameObject.FindGameObjectsWithTag("AI");

		carCount = rivals.Length + 1;

		car = new Transform[carCount];
		carDist = new float[carCount];
	}

	void Update()
	{
		calcPosTime -= Time.deltaTime;

		if ( calcPosTime < 0 )
		{
			calcPosTime = 0.5f;

			StartCoroutine("CalcPositions");
		}

		if ( isWrongWay && wrongWayTime != 0)
		{
			wrongWayTime -= Time.deltaTime;

			// After the sign is shown, wrongWayTime is 0, so the countdown stops until a
			// non-wrong-way sample resets it to 2.
			if(wrongWayTime < 0)
			{
				guiCtrl.wrongWay.SetActive(true);
				isWrongWay = false;
				wrongWayTime = 0;
			}
		}
	}

	IEnumerator CalcPositions()
	{
		dist.Clear();

		int carNum = 0;

		distance = playerCar.GetComponent<CarPosition>().Distance();
		dist.Add(distance);
		// The player always takes slot 0, and the rivals fill slots 1 onward.
		car[carNum] = playerCar;
		carDist[carNum] = distance;

		if(playerDistanceToNearCheckpoint != 0 && playerDistanceToNearCheckpoint < distance)
		{
			isWrongWay = true;
		}
		else
		{
			isWrongWay = false;
			wrongWayTime = 2.0f;
			guiCtrl.wrongWay.SetActive(false);
		}
		playerDistanceToNearCheckpoint = distance;

		carNum++;

		foreach( GameObject rival in rivals )
		{
			// Waits one frame for each rival to spread the work.
			yield return null;

			distance = rival.GetComponent<CarPosition>().Distance();
			dist.Add(distance);
			car[carNum] = rival.transform;
			carDist[carNum] = distance;

			carNum++;
		}

		// Ascending order, so the smallest value ranks first. With the player at 30 and rivals at
		// 10 and 50, the sorted order is 10, 30, 50 and the player gets place 2 of 3.
		dist.Sort();

		yield return null;

		for ( int i=0; i<dist.Count; i++ )
		{
			for ( int c=0; c<carDist.Length; c++ )
			{
				// Cars are found again by matching the exact float value. A matched car's value is
				// set to NaN, which equals nothing, so a tie goes on to the next car.
				if ( dist[i] == carDist[c] )
				{
					car[c].GetComponent<CarPosition>().SetPosition(i+1, car.Length);
					carDist[c] = float.NaN;
					break;
				}
			}
		}
	}
}
