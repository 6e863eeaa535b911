// Plain stand-in for the EasyJoystick on-screen joystick: only the switch the scripts set.
using UnityEngine;

public class EasyJoystick : MonoBehaviour {
	public bool enableYaxis;
}
