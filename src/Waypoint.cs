using UnityEngine;

public class Waypoint : MonoBehaviour
{
	private bool isTriggered;

	void OnTriggerEnter(Collider other)
	{
		// A player collider reports each waypoint only once; AI colliders report it every time
		// they pass through.
		if ( other.gameObject.tag == "CarCollider" && !isTriggered )
		{
			other.gameObject.SendMessageUpwards("ReachWaypoint", transform);

			isTriggered = true;
		}
		else if ( other.gameObject.tag == "CarColliderAI" )
		{
			other.gameObject.SendMessageUpwards("ReachWaypoint", transform);
		}
	}
}
