/*
 * Runs the garage scene, where one car is shown at a time. Next and previous wrap around the cars
 * array. Each shown car is checked for a lock, combining its CarLocked flag with a saved
 * "Car<i>Open" key. Buying deducts the price and saves that key. Selecting saves SelectedCarIndex,
 * which the race scene's LoadCar reads, then returns to the menu after one second.
 */
using UnityEngine;
using System.Collections;

public class GarageController : MonoBehaviour
{
	public GameObject[] cars;
	public int freeCoinsReward = 1000;

	private string menuSceneName = "menu";
	private int curCarIndex;
	private int selCarIndex;
	private GarageGUIController guiController;
	private PlayerMoney playerMoney;

	void Start()
	{
		guiController = GetComponent<GarageGUIController>();
		playerMoney = GetComponent<PlayerMoney>();

		selCarIndex = PlayerPrefs.GetInt("SelectedCarIndex", 0);

		curCarIndex = selCarIndex;

		ShowCar(curCarIndex);
	}

	void Update()
	{
		if ( Input.GetKeyUp(KeyCode.Escape) )
		{
			Application.LoadLevel(menuSceneName);
		}
	}

	IEnumerator OnBtnExit()
	{
		yield return new WaitForSeconds(1.0f);

		Application.LoadLevel(menuSceneName);
	}

	public void OnBtnNext()
	{
		curCarIndex++;

		// Wraps around. With 3 cars, Next from index 2 gives 3, which equals Length and resets to
		// 0; Prev from 0 gives -1, which becomes 2.
		if ( curCarIndex == cars.Length )
		{
			curCarIndex = 0;
		}

		ShowCar(curCarIndex);
	}

	public void OnBtnPrev()
	{
		curCarIndex--;

		if ( curCarIndex == -1 )
		{
			curCarIndex = cars.Length-1;
		}

		ShowCar(curCarIndex);
	}

	public void OnBtnBuy()
	{
		int playerMoney = this.playerMoney.GetMoney();
		int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;

		// Equal amounts are enough: with 500 money and a price of 500, the car is bought.
		if ( playerMoney >= carPrice )
		{
			PlayerBuyCar();
		}
		else
		{
			guiController.ShowNoMoney();
		}
	}

	public void OnBtnSelect()
	{
		selCarIndex = curCarIndex;
		PlayerPrefs.SetInt("SelectedCarIndex", selCarIndex);

		ShowCar(curCarIndex);

		StartCoroutine("OnBtnExit");
	}

	void ShowCar(int index)
	{
		for( int i=0; i<cars.Length; i++ )
		{
			cars[i].SetActive(false);
		}

		cars[index].SetActive(true);

		CheckCarLock();
	}

	void CheckCarLock()
	{
		CarLocked carLocked = cars[curCarIndex].GetComponent<CarLocked>();

		// The saved key is read only while the component still says locked. Once it is open, the
		// flag is cleared on the component for the rest of the scene.
		if ( carLocked.carLocked )
		{
			int isOpen = PlayerPrefs.GetInt("Car"+curCarIndex+"Open", 0);
			carLocked.carLocked = isOpen != 1;
		}

		if ( carLocked.carLocked )
		{
			guiController.CarLocked(true);
			guiController.SetPrice(carLocked.carPrice);
		}
		else
		{
			guiController.CarLocked(false);
			// The select state is checked only for unlocked cars; locked cars show buy and price
			// instead.
			CheckCarSelect();
		}
	}

	void CheckCarSelect()
	{
		if ( curCarIndex == selCarIndex )
		{
			guiController.CarSelected(true);
		}
		else
		{
			guiController.CarSelected(false);
		}
	}

	public void PlayerBuyCar()
	{
		int carPrice = cars[curCarIndex].GetComponent<CarLocked>().carPrice;
		// The price is passed to AddMoney as a negative amount.
		playerMoney.AddMoney(-carPrice, false);

		PlayerPrefs.SetInt("Car"+curCarIndex+"Open", 1);
		cars[curCarIndex].GetComponent<CarLocked>().carLocked = false;

		ShowCar(curCarIndex);
	}

	public void OnBtnFreeCoins()
	{
		if ( AdsManager.Instance )
		{
			AdsManager.Instance.ShowAdsReward();
		}
	}

	public void FreeCoinsReward()
	{
		playerMoney.AddMoney(freeCoinsReward, false);
	}
}
