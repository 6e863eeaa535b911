/*
 * Ends a flight when the object lands on the parking spot. Each frame it casts a ray up to 20
 * units opposite the object's local up, and the first time it hits a collider named "Parking" it
 * switches the object over. It stops HorseController and its coroutines, hides the flight
 * controls, freezes the body as kinematic, snaps it to parkingRef, and swaps the UI. parked keeps
 * this to once.
 */
using UnityEngine;


public class Detection : MonoBehaviour {
    
    public EasyJoystick Controller;
    public EasyJoystick Controller1;
    public GameObject animWings, parking, joystick, myman, parkingRef, excavatorinsand,Arrow, flyingbtn;
	private bool parked = false;

	private RaycastHit hit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        Vector3 fwd = transform.TransformDirection(Vector3.up);
		
        if (Physics.Raycast(transform.position, -(fwd), out hit, 20) && hit.collider.name == "Parking" && !parked)
        {         
            GetComponent<HorseController>().enabled = false;
            GetComponent<HorseController>().StopAllCoroutines();
            flyingbtn.SetActive(false);

            // The wing fold and sound shutoff run only if the joystick was still shown.
            if(Controller.gameObject.activeSelf)
            {
                Controller.gameObject.SetActive(false);
                Controller1.gameObject.SetActive(false);
                // Negative speed, starting from the clip's end, plays the wing clip backwards at
                // 35% speed.
                animWings.GetComponent<Animation>()["Take 001"].speed = -0.35f;
                animWings.GetComponent<Animation>()["Take 001"].time = animWings.GetComponent<Animation>()["Take 001"].length;
                animWings.GetComponent<Animation>().Play("Take 001");
                GetComponent<AudioSource>().enabled = false;
            }
			
			rigidbody.isKinematic = true;
			myman.animation.Play("Take 001");
			
			transform.position = parkingRef.transform.position;
            transform.rotation = parkingRef.transform.rotation;
			
			Arrow.SetActive(false);
			
            parked = true;
            parking.SetActive(true);
			joystick.SetActive(false);
        }
	}


}
