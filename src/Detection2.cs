/*
 * Handles the second parking spot and a crash surface. The first ray hit on a collider named
 * "Parking2" freezes the body and places it over parkingRef at its own height. Delay then pauses
 * CarController, hands the camera and Rotation over to the excavator after t seconds, and shows
 * Excavator_parking. parked keeps this to once.
 */
using UnityEngine;
using System.Collections;

public class Detection2 : MonoBehaviour {

	private RaycastHit hit;
	public GameObject parking,parkingRef;
	private bool parked = false;
	public GameObject Arrow,flyingbtn,Excavator_parking;

    private Camera cam;
	// Use this for initialization

    void Start()
    {
        cam = GameObject.FindWithTag("MainCamera").camera;
    }
	void Update () {

        Vector3 fwd = transform.TransformDirection(Vector3.up);
        if (Physics.Raycast(transform.position, -(fwd), out hit, 20) && hit.collider.name == "Parking2" && !parked)
        {
            this.rigidbody.isKinematic = true;
			// Only x and z come from parkingRef; the object keeps its own height.
			transform.position = new Vector3(parkingRef.transform.position.x,transform.position.y,parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			
			Arrow.SetActive(false);
			flyingbtn.SetActive(true);
			
			parked = true;
			parking.SetActive(false);	
			StartCoroutine("Delay",3);
        }

	}

    /// <summary>
    /// Pause(true) brakes the wheels before the handover wait.
    /// </summary>
    IEnumerator Delay(float t)
    {
        GetComponent<CarController>().Pause(true);
        GetComponent<Rotation>().enabled = false;
        yield return new WaitForSeconds(t);
        Excavator_parking.SetActive(true);
        GameObject.FindGameObjectWithTag("MainCamera").SendMessageUpwards("ChangeTarget");
        GameObject.FindGameObjectWithTag("excavator").GetComponent<Rotation>().enabled=true;
    }

    void OnCollisionEnter(Collision collision)
    {
        // Touching the object named "Plane068" freezes the body and opens the failure dialog.
        if(collision.gameObject.name == "Plane068")
        {
            this.rigidbody.isKinematic = true;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Failed();
        }
    }
}
