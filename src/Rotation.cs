using UnityEngine;

/// <summary>
/// The on-screen steering wheel. Dragging round the handle turns it up to 270 degrees either way,
/// clockwise to the right, and steers the CarController beside it; let go, it comes back to 0.
/// </summary>
public class Rotation : MonoBehaviour {

	public GameObject handle;
	public float totalRotation;

	private CarController car;
	private bool dragging;
	private float lastAngle;
	private RaycastHit hit;

	void Start () {
		car = GetComponent<CarController>();
	}

	void Update () {
		Vector3 centre = car.hcamera.WorldToScreenPoint(handle.transform.position);
		float angle = Mathf.Atan2(Input.mousePosition.y - centre.y, Input.mousePosition.x - centre.x) * Mathf.Rad2Deg;

		if (Input.GetMouseButtonDown(0) && Physics.Raycast(car.hcamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == handle) {
			dragging = true;
		}
		else if (dragging && Input.GetMouseButton(0)) {
			// Screen angles grow counter-clockwise, so a clockwise drag adds to the turn.
			totalRotation = Mathf.Clamp(totalRotation - Mathf.DeltaAngle(lastAngle, angle), -270, 270);
		}
		else {
			dragging = false;
			totalRotation = 0;
		}
		lastAngle = angle;

		handle.transform.localRotation = Quaternion.Euler(0, 0, -totalRotation);
		car.steer = totalRotation / car.divider;
	}
}
