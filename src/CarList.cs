/*
 * Runs a car selection screen in which the children of this object form the car list and one is
 * shown at a time. Start restores the saved level and car index and shows that car; NextCar and
 * PrevCar hide the current car, step the index with wrap-around and show the next. ShowCar swaps
 * the padlock and select objects by the car's lock flag, and ChooseCar saves the index and loads
 * the menu scene.
 */
using UnityEngine;

public class CarList : MonoBehaviour {

	public Transform[] carList;
	private int currentCar;
	private int currentLevel;
	
	private Transform padlockT;
	private Transform selectCarT;
	
	void  Start (){
		Transform carWheelT=transform;
		int i=0;
		
		if(PlayerPrefs.HasKey("playerLevel")){
			currentLevel=PlayerPrefs.GetInt("playerLevel");
		}
		
		
		InitGO();
				
		// Any carList set in the inspector is replaced by the direct children, in hierarchy order.
		carList=new Transform[carWheelT.childCount];
		foreach(Transform child in carWheelT){
			carList[i++]=child;
			
		}
		
		if(PlayerPrefs.HasKey("SelectedCarIndex")){
			currentCar=PlayerPrefs.GetInt("SelectedCarIndex");
		}
		
		ShowCar(currentCar);
		
	}



	private void InitGO(){
	
		try {padlockT=GameObject.Find("Padlock").transform;
		}catch {
			Debug.LogWarning("GameObject Padlock not found. This is NO GOOD !");
			
		}
		
		try {selectCarT=GameObject.Find("Select").transform;
		}catch {
			Debug.LogWarning("GameObject Select not found. This is NO GOOD !");
		}

	}
	
	
	public void  NextCar (){
		HideCar(currentCar);
		currentCar++;
		
		if(currentCar==carList.Length){
			currentCar=0;
		}
			
		ShowCar(currentCar);
	}

	public void  PrevCar (){
		HideCar(currentCar);
		currentCar--;
		
		if(currentCar==-1){
			currentCar=carList.Length-1;
		}
			
		ShowCar(currentCar);
	}
	
	public void  ChooseCar (){
		PlayerPrefs.SetInt("SelectedCarIndex",currentCar);
		Application.LoadLevel("menu");
	}

	
	private void  HideCar ( int carIndex  ){
		
		carList[carIndex].gameObject.SetActive(false);
	}

	
	private void  ShowCar ( int carIndex  ){
		
		carList[carIndex].gameObject.SetActive(true);
			
		if(carList[carIndex].gameObject.GetComponent<CarLocked>().carLocked){
			if(padlockT){
				padlockT.gameObject.SetActive(true);
			}
			
			if(selectCarT){
				selectCarT.gameObject.SetActive(false);
			}
		}else{
			if(padlockT){
				padlockT.gameObject.SetActive(false);
			}
			
			if(selectCarT){
				selectCarT.gameObject.SetActive(true);
			}
		}		
	}
		
	

}
