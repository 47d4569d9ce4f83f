/*
 * Counts the child checkpoints of type Checkpoint and keeps the finish line hidden until each has
 * been triggered, relaying start, checkpoint and finish events to the MAIN-tagged object by
 * SendMessage.
 */
using UnityEngine;

public class Checkpoints : MonoBehaviour {

	private int checkpointsCount;
	private bool allCheckpointsTriggered;
	
	private GameObject finish;
	private GameObject main;
	
	void  Start (){
		main=GameObject.FindGameObjectWithTag("MAIN");
	
		foreach(Transform child in transform){
			// Each child needs a Checkpoint component; children of other types are left alone.
			if(child.GetComponent<Checkpoint>().checkpointType==CheckpointType.Checkpoint){
				checkpointsCount++;
			}else if(child.gameObject.GetComponent<Checkpoint>().checkpointType==CheckpointType.FinishLine){
				finish=child.gameObject;
				finish.SetActive(false);	
			}
		}
	}
	
	
	void  StartLineTriggered (){
		
		main.SendMessage("StartTimer");
	}
	
	
	void  CheckpointTriggered ( int index  ){
		
		main.SendMessage("CheckpointTriggered");
		checkpointsCount--;
		
		
		if(checkpointsCount==0){ //Checkpoint count is 0 , all checkpoints are triggered..
			allCheckpointsTriggered=true;
			finish.SetActive(true);
		}
	}

	
	void  FinishLineTriggered (){	
		main.SendMessage("FinishLineTriggered");	
	}
}
