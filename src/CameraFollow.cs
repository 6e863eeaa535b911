using UnityEngine;

/// <summary>
/// On the "follow" rig, parent of the main camera: keeps the rig on its vehicle, takes the
/// excavator once the truck is parked, and moves the camera to the crusher view at the finish.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Transform target;
	public Vector3 crusherView;

	void Update () {
		transform.position = target.position;
	}

	void ChangeTarget () {
		target = GameObject.FindGameObjectWithTag("excavator").transform;
	}

	void ChangeDimensions () {
		Camera.main.transform.localPosition = crusherView;
	}
}
