/*
 * Drives a horse that can walk or fly, toggled by OnbtnFly. Takeoff and landing run as coroutines
 * that wait, then switch gravity, the joysticks, the vehicle controls and the Rotation component.
 * While the static isMoveUp is set, Update pushes the horse along its own up axis. Collisions
 * either re-level it through SmoothUp or make it land. Two rays cast each frame can raise game
 * over through the main camera's GameDialogs, and isGameOver makes sure that happens at most once.
 */
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;

public class HorseController : MonoBehaviour {
    public EasyJoystick Controller;
	public EasyJoystick Controller1;
	public float speed;
	public float MaxSpeed;
	public float upwordspeed;
	public GameObject _50points;

    public GameObject animWings;
	bool pause;
	public float lenght;
	RaycastHit hit;
	bool isGameOver;
	public bool again;
	/// <summary>
	/// Static, so every HorseController and any other class share one flag. TakeOff sets it, and
	/// Land and LandOnContact clear it.
	/// </summary>
	public static bool isMoveUp;
	public GameObject Controls;
	// Use this for initialization
	void Start ()
	{
		speed = 0;
		pause = false;
		again = false;
		isMoveUp = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		// Objects tagged Power are deactivated on contact. Nothing else in this class reacts to
		// them.
		if (col.gameObject.tag == "Power")
		{
			col.gameObject.SetActive (false);
		}
	}

	void Update ()
	{
		// The ray points along the horse's own up axis, so it meets Ground only when the horse is
		// tilted or upside down near it. Game over is then raised once, latched by isGameOver.
		Vector3 transformDir = transform.TransformDirection(Vector3.up) * lenght;
		Debug.DrawRay (transform.position, transformDir,Color.green);
		if (Physics.Raycast(transform.position, transformDir, out hit, lenght)) { 
			
			Debug.Log(hit.collider.gameObject.name);
			if(hit.collider.gameObject.tag == "Ground" && isGameOver == false)
			{
				
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_GameOver();
				isGameOver = true;
			}
		}

		// The second ray is half as long and points along the horse's down axis, so a lenght of 4
		// gives a 2-unit probe. Touching something tagged EVV ends the game the same way the first
		// ray does.
		Vector3 transformDir1 = transform.TransformDirection(Vector3.down) * lenght/2;
		Debug.DrawRay (transform.position, transformDir1,Color.red);
		if (Physics.Raycast(transform.position, transformDir1, out hit, lenght/2)) 
		{ 
			if(hit.collider.gameObject.tag == "EVV" && isGameOver == false)
			{
				GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_GameOver();
				
				isGameOver = true;
			}

		}

		if (isMoveUp) 
		{
			// Climbing stops once the local height reaches 410. With the 1.5 that TakeOff sets,
			// the horse rises 1.5 units per second along its up axis until then.
			if (transform.localPosition.y < 410) 
			{
				transform.position += transform.up * Time.deltaTime * upwordspeed;
			}
		}

	}
    public void OnbtnFly()
	{
		// The whole button does nothing while the horse is inactive. Flight controls are switched
		// on before either coroutine starts. The vehicle controls and Rotation are restored only
		// when a landing coroutine finishes.
		if (gameObject.activeSelf)
		{
			Controller.gameObject.SetActive (true);
			Controller1.gameObject.SetActive (true);

			GameObject.Find ("Main Camera").GetComponent<GameDialogs> ().DisableVehControls (false);
			gameObject.GetComponent<Rotation> ().enabled = false;
			Controls.SetActive (true);
			// A tap while walking plays the wings forward and TakeOff starts the flight. A tap while
			// flying plays the wings backwards from their end and Land brings the horse down.
			if(!isMoveUp)
			{
				if (animWings) 
				{
					animWings.GetComponent<Animation>() ["Take 001"].speed = 0.35f;
					animWings.animation.Play ("Take 001");
					gameObject.GetComponent<AudioSource> ().enabled = true;
				}
				
				StartCoroutine (TakeOff ());
            }
            else
            {
				animWings.GetComponent<Animation> () ["Take 001"].speed = -0.35f;
				// Setting the time to the clip length lets the negative speed play the wings from
				// their last frame back to the first.
				animWings.GetComponent<Animation> () ["Take 001"].time = animWings.GetComponent<Animation> () ["Take 001"].length;
				animWings.GetComponent<Animation> ().Play("Take 001");
				gameObject.GetComponent<AudioSource> ().enabled = false;
				StartCoroutine (Land ());
			}
			
		}
	}
	public void OnCollisionEnter(Collision col)
	{
		// While flying, hitting anything not tagged Ground or Bullet zeroes speed and re-levels
		// the horse. Touching Ground or Bullet makes it land after half a second.
		if (col.gameObject.tag != "Ground" && col.gameObject.tag != "Bullet") 
		{
			if (isMoveUp) 
			{
				Debug.Log (col.gameObject.name);
				speed = 0;

				// Starting by name lets one float argument reach SmoothUp.
				StartCoroutine("SmoothUp",0.2f);
			}
		}
		else if (isMoveUp) 
		{
			animWings.GetComponent<Animation> () ["Take 001"].speed = -0.35f;
			animWings.GetComponent<Animation> () ["Take 001"].time = animWings.GetComponent<Animation> () ["Take 001"].length;
			animWings.GetComponent<Animation> ().Play ("Take 001");
			gameObject.GetComponent<AudioSource> ().enabled = false;
			StartCoroutine (LandOnContact ());
		}
	}
	IEnumerator TakeOff()
	{
		// The two waits add up to 3.5 seconds before flight state is set.
		yield return new WaitForSeconds(3);
		yield return new WaitForSeconds(0.5f);
		isMoveUp = true;
		upwordspeed = 1.5f;
		StartCoroutine("SmoothUp",0.1f);
		// Gravity is turned off so the upward movement in Update is not pulled back down.
		transform.GetComponent<Rigidbody> ().useGravity = false;
		Controller.enableYaxis = true;
	}
	IEnumerator Land()
	{
		// This is the same 3.5-second delay as TakeOff. LandOnContact waits only 0.5 seconds.
		yield return new WaitForSeconds(3);
		yield return new WaitForSeconds(0.5f);
		upwordspeed = 0;
		isMoveUp = false;
		transform.GetComponent<Rigidbody> ().useGravity = true;
		GameObject.Find ("Main Camera").GetComponent<GameDialogs> ().DisableVehControls (true);
		gameObject.GetComponent<Rotation> ().enabled = true;
		Controller.gameObject.SetActive (false);
		Controller1.gameObject.SetActive (false);
	}
	IEnumerator LandOnContact()
	{
		yield return new WaitForSeconds(0.5f);
		upwordspeed = 0;
		isMoveUp = false;
		transform.GetComponent<Rigidbody> ().useGravity = true;
		GameObject.Find ("Main Camera").GetComponent<GameDialogs> ().DisableVehControls (true);
		gameObject.GetComponent<Rotation> ().enabled = true;
		Controller.gameObject.SetActive (false);
		Controller1.gameObject.SetActive (false);
	}

	IEnumerator GameWin(float t)
	{
		yield return new WaitForSeconds (t);
		GameObject.FindWithTag ("MainCamera").GetComponent<GameDialogs> ().Dia_Success ();
	}


	IEnumerator SmoothUp(float t) 
	{
		// The rigidbody is kinematic for t seconds, so physics stops moving it. Then only the yaw
		// is kept: a rotation of (30, 90, 10) becomes (0, 90, 0). After that, physics control is
		// handed back.
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		yield return new WaitForSeconds(t);
		transform.rotation = Quaternion.Euler(0,transform.eulerAngles.y,0);
		gameObject.GetComponent<Rigidbody>().isKinematic = false;


	}
}
