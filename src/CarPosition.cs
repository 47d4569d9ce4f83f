/*
 * Tracks a car's progress through an ordered checkpoint list. ReachWaypoint advances only when the
 * expected next checkpoint is hit, Distance scores the car for ranking, and SetPosition reports
 * the rank only for the Player-tagged car.
 */
using UnityEngine;

public class CarPosition : MonoBehaviour {

	public Transform[] checkpoints;
	public int curCheckpointNum;
	
	private GameController gameCtrl;
	private GUIController guiCtrl;
	
	private Transform myTransform;
	
	void  Awake (){
		
		GameObject Main=GameObject.FindGameObjectWithTag("MAIN");
		
		gameCtrl=Main.GetComponent<GameController>();
		guiCtrl=Main.GetComponent<GUIController>();
		
		myTransform=transform;
	}

	
	public void  ReachWaypoint ( Transform checkpoint  ){
		if(curCheckpointNum<checkpoints.Length && checkpoints[curCheckpointNum]==checkpoint){
			curCheckpointNum++;
		}
	}
	
	
	public float  Distance (){
		float distance=0f;
		
		if(curCheckpointNum<checkpoints.Length){
			distance=(checkpoints[curCheckpointNum].position-myTransform.position).magnitude;
			// Remaining checkpoints dominate and the scaled distance breaks ties: with 5
			// checkpoints, index 2 and 200 units away, the result is 3.02.
			distance=distance*0.0001f + (checkpoints.Length-curCheckpointNum); 
		}
		
		return distance;
	}
	
	
	public void  SetPosition ( int pos , int count  ){
		
		if(gameObject.tag=="Player"){
			guiCtrl.ShowPosition(pos+" /"+count);
			gameCtrl.SetPlayerPos(pos);
		}
	}
	
	public void  LookAtCheckpoint (){
		myTransform.LookAt(checkpoints[curCheckpointNum].position);
	}
		
	
}
