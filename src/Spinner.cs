using UnityEngine;
using System.Collections;

/// <summary>
/// Rotates an object around its forward axis after a random start delay of up to 2 seconds. It
/// turns only while it is visible to a camera.
/// </summary>
public class Spinner : MonoBehaviour
{
	public float rotateSpeed = 50f;

	private bool isMove;
	private bool isVisible;
	private Transform myTransform;

	void Start()
	{
		StartCoroutine("StartRotate");

		myTransform = transform;
	}

	void Update()
	{
		if ( isMove && isVisible )
		{
			myTransform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
		}
	}

	IEnumerator StartRotate()
	{
		yield return new WaitForSeconds(Random.Range(0.0f,2.0f));

		isMove = true;

		// Keeps the speed within 20% of the set value: 50 becomes something between 40 and 60
		// degrees per second.
		rotateSpeed = Random.Range(rotateSpeed*0.8f, rotateSpeed*1.2f);
	}

	void OnBecameVisible()
	{
		isVisible = true;
	}

	void OnBecameInvisible()
	{
		isVisible = false;
	}
}
