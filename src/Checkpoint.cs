using UnityEngine;

public enum CheckpointType
{
	StartLine,
	Checkpoint,
	FinishLine
}

/// <summary>
/// One child of Checkpoints. The player's car collider triggers it once, and it tells Checkpoints
/// by its type.
/// </summary>
public class Checkpoint : MonoBehaviour
{
	public CheckpointType checkpointType;
	public int index;

	private bool isTriggered;

	void OnTriggerEnter(Collider other)
	{
		if ( other.gameObject.tag == "CarCollider" && !isTriggered )
		{
			isTriggered = true;

			if ( checkpointType == CheckpointType.StartLine )
			{
				gameObject.SendMessageUpwards("StartLineTriggered");
			}
			else if ( checkpointType == CheckpointType.Checkpoint )
			{
				gameObject.SendMessageUpwards("CheckpointTriggered", index);
			}
			else
			{
				gameObject.SendMessageUpwards("FinishLineTriggered");
			}
		}
	}
}
