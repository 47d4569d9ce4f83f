/*
 * Shows or hides all rear brake light objects together through Brakes.
 */
using UnityEngine;

public class CarLights : MonoBehaviour {

	public GameObject[] rearBrakeLights;
    	
	void  Start (){
	
	}
	
	
	void  Brakes ( bool on  ){
		
		foreach(GameObject rbl in rearBrakeLights){
			rbl.SetActive(on);
		}
	
	}
	
		
	
}
