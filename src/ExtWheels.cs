/*
 * Spins every wheel about wheelDirection each frame, 100 degrees per second per unit of the speed
 * last passed to CarSpeed.
 */
using UnityEngine;

public class ExtWheels : MonoBehaviour
{
    public Transform[] wheels;

    public Vector3 wheelDirection;

    private float speed;

    private void CarSpeed(float _speed)
    {
        this.speed = _speed;
    }

    private void Update()
    {
        for (int i = 0; i < this.wheels.Length; i++)
        {
            this.wheels[i].Rotate(this.wheelDirection, Time.deltaTime * this.speed * 100f);
        }
    }
}
