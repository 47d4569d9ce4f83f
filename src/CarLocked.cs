using UnityEngine;

/// <summary>
/// Whether a car of the garage or the car list is locked, and what it costs to open.
/// </summary>
public class CarLocked : MonoBehaviour
{
	public bool carLocked;
	public int carPrice;
}
