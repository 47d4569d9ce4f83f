// Stand-in for the touch pedal of Unity's standard assets (AxisTouchButton): the axis value that
// the pedal hands to the car's input.
using UnityEngine;

public class AxisTouchButton : MonoBehaviour
{
	public float axisValue;
}
