/*
 * Drives a four-wheel vehicle from on-screen pads and runs a dig-and-unload sequence for an
 * excavator. Each frame, Update casts rays from hcamera under the mouse or each touch onto the
 * gas, brake, gear, horn and joystick objects. The hits set the persistent apply_gas/apply_brakes
 * flags, which then become motor and brake torque on the wheel colliders and roll the tyre meshes.
 * A joystick press flips isDigging: FixedUpdate then swings the excavator body and starts
 * particledelay, which counts loads. At zero loads it starts the chain gamefinish,
 * CrusherAnimationStart, ParticleActive, finaldelay, ending in the success dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarController : MonoBehaviour {

	/// <summary>
	/// Extra meshes used when isTractorTyres is set: they roll with wheel 0's rpm, and newfrdisks
	/// are yawed like frdisks.
	/// </summary>
	public Transform[] tractorTyres;
	public Transform[] newfrdisks;
	public bool isTractorTyres;

    private string gearstring = "Forward";
	
	/// <summary>
	/// Indexes 0 and 1 are the steered front wheels and 2 and 3 the driven rear ones. Each entry
	/// must carry a WheelCollider, because GetCollider fetches it from here.
	/// </summary>
	public Transform[] wheels;
	public Transform[] frdisks;
	/// <summary>
	/// Needs four entries, or six when isGameHasMoreTires is set.
	/// </summary>
	public Transform[] tyre;
	
	private GameObject car;
	
	public Vector3 Center_of_Mass;
	/// <summary>
	/// Swapped in only while braking. Every Update first restores Center_of_Mass, so the braking
	/// centre lasts only as long as apply_brakes does.
	/// </summary>
	public Vector3 Center_of_Mass_Break;
	
	/// <summary>
	/// power is ±0.6 times enginePower, and brake is 5% of the rigidbody mass. Both are recomputed
	/// from zero every Update, while steer is copied into the steer angle of wheels 0 and 1.
	/// </summary>
	public float enginePower,power,brake,steer;
	public float maxSteer=30;
	
	// Dividing by rotation amount in respect to maxSteer
	public float divider=30;

    /// <summary>
    /// Yaw, in degrees, applied to the excavator body on each physics tick. It grows by 0.005 up to
    /// just past 0.7 and then shrinks back.
    /// </summary>
    private float yamount = 0;
	/// <summary>
	/// isForwardGear sets the sign of power. isjoystickup chooses which joystick sprite a press
	/// shows.
	/// </summary>
	public bool isForwardGear,isjoystickup;
			
	private bool front=false,back=false;
	
	private int keypressed=0;
	private bool apply_gas=false;
	private bool apply_brakes=false;
	public GameObject GasPad,BreakPad,GearPad,joystick;
	
	public GameObject timeTextMesh;
    public GameObject excavatorinsand;
    public GameObject sandindumper;
    public GameObject paticlesofsnow;
	
	public Sprite gearForward,gearReverse,joyForward,joyReverse;
    public GameObject excavatorbody;

	public Camera hcamera;

	/************************* PAUSE GAME *********************************/
	
	private bool isPaused=false;
	private bool isGameOver=false;
	private bool animat;

	private CarController carscript;

	public bool isGameStart;

	/************************** END **************************************/
	
	/******************* AUDIO CLIPS AND AUDIO SOURCES *******************/
	
	public AudioClip sound_carIdle,sound_raceUp,sound_raceDown;
	public AudioSource carIdle_audio,raceUp_audio;
	
	/************************* END ***************************************/
	
	/******************************* UI ***************************/
	
    public AudioClip crashsound;
    /// <summary>
    /// Set to the level time at Start. Update compares it with the current time to turn
    /// isCollisionEnable back on after 0.5 s.
    /// </summary>
    private float timeToCollide;

	/************************** END *******************************/
	

	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle;
	private bool flag=false;
	private Vector2 lastMousePosition ;
	public float totalRotation ;
	private bool reachedMaxRotation ;
	private bool isMouseUp ;
	
	private RuntimePlatform platform;

	// HANDLE

	private Texture2D handleTexture;

	// END

    private RaycastHit hitt;
	public int i; // temp
	
    /// <summary>
    /// Loads left to dig. It starts at 3 and drops by one per joystick press, and particledelay
    /// starts the finish sequence when it reaches 0.
    /// </summary>
    int timetopick;
    private bool isDigging=false;
	private RaycastHit hit;
	private RaycastHit hit2;

	private Ray ray;

    private RaycastHit hitinside;
	
	private WheelHit whit;

	public bool isFourWheelDrive;

    private bool StartTheCar;

    public AudioClip Carignition;

	private bool EngineStart = true;

    public GameObject StartTheCarText;

	public GameObject hornButton;
	public AudioClip hornSound;

    private Camera cam;
	
	public float Brake;

	public bool soundPlay= true;
	public bool soundStopFlag = true;

	private bool iscollided = false;

	private string previousCollider = string.Empty;

	private bool isGameFinished = false;

	public bool isGameHasMoreTires;
    
    public AnimationClip excAnimation;

    public GameObject icecube;
    /// <summary>
    /// True while a dig animation is running. It blocks further joystick presses until
    /// AnimationComplete clears it.
    /// </summary>
    public bool isAnimationFinished;
    
    /// <summary>
    /// Whether the gas pad is held this frame. It drives the engine pitch ramp.
    /// </summary>
    private bool touchDown = false;

	private bool isCollisionEnable = true;

	public float forceStrength;

    /// <summary>
    /// Count of finished dig swings. It sets the target scale of the sand heaps through integer
    /// division.
    /// </summary>
    private int loop;

    private GameObject follow;

    public GameObject crushparticles,tractorsand;

    /// <summary>
    /// Clears soundPlay and sets soundStopFlag, the reverse of SoundStop's pair.
    /// </summary>
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }

    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

	public void isGameStarted(bool temp){

		isGameStart = temp;
	}

	void Start () {

        // Cached so finaldelay can reach the GameDialogs component on the main camera.
        cam = GameObject.FindWithTag("MainCamera").camera;

        timetopick = 3;

        isDigging = false;
        isAnimationFinished = false;

        isGameStart = true;

        yamount = 0;
       
		// Interpolation smooths the body's rendered motion between physics steps.
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		
		timeToCollide = Time.timeSinceLevelLoad;

		isCollisionEnable = true;

		iscollided = false;

        rigidbody.centerOfMass = Center_of_Mass;

		isForwardGear = true;
        isjoystickup = true;

		apply_gas = false;
		apply_brakes = false;

		platform = Application.platform;

		// GetComponent on this object returns this same component.
		carscript = GetComponent<CarController>();

        #region Pads

		flag = false;

        // Each pad keeps its screen y and depth but is moved to a fixed x offset from the right
        // edge. Converting the adjusted screen point back keeps the pad at its original distance
        // from hcamera. Gas and gear share one offset, and brake sits further left.
        Vector3 v = hcamera.WorldToScreenPoint(GasPad.transform.position);

        v.x = Screen.width - Utils.getX(70f);
		
		Vector3 np = hcamera.ScreenToWorldPoint(v);
		GasPad.transform.position = np;

        v = hcamera.WorldToScreenPoint(BreakPad.transform.position);
        v.x = Screen.width - Utils.getX(180f);
		
		np = hcamera.ScreenToWorldPoint(v);
		BreakPad.transform.position = np;

        v = hcamera.WorldToScreenPoint(GearPad.transform.position);
        v.x = Screen.width - Utils.getX(70f);
		
		np = hcamera.ScreenToWorldPoint(v);
		GearPad.transform.position = np;

		#endregion

        // Example: a stored 15 gives 270/15 = 18, and 30 gives 9. A stored 0 gives infinity.
        divider = 270f/PlayerPrefs.GetInt("steer", 15);

        // A missing key reads as 0, which means rear-wheel drive.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;

		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
	
		// The idle loop starts 2 s after Start. Touch gas is accepted only while this source is
		// playing, so the pads do nothing on touch devices until then.
		carIdle_audio = gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 1.0f;
		carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2.0f);
		
		raceUp_audio = gameObject.AddComponent<AudioSource>();
		raceUp_audio.clip = sound_raceUp;
		raceUp_audio.playOnAwake = false;
		raceUp_audio.pitch = 0.0f;

    } // Start Fun End

    /// <summary>
    /// Changes only the sprite; isForwardGear keeps its value.
    /// </summary>
    public void Default()
    {
        GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
    }

	/// <summary>
	/// The swing advances once per physics tick, so its speed follows the fixed timestep and not
	/// the frame rate.
	/// </summary>
	void FixedUpdate () {


        // While a dig is active, the body turns by a step that grows 0.005 per physics tick, up
        // to 0.7.
        if (gameObject.tag == "excavator" && isDigging && yamount <= 0.7)
        {
            // Sand in the bucket shows during the swing; particledelay hides it again.
            excavatorinsand.SetActive(true);
            yamount += 0.005f;
           

            // The tick that carries yamount past 0.7 is the last of the swing, so particledelay
            // starts once a dig.
            if (yamount > 0.7)
            {
                StartCoroutine("particledelay", 2);
            }

            // Steps add up: about 141 ticks of 0.005, 0.010, … 0.705 turn the body roughly 50
            // degrees. Until particledelay clears isDigging, yamount stays above 0.7, so neither
            // branch runs and the body holds that angle.
            excavatorbody.transform.Rotate(0, yamount, 0);


        }

        // The return turns by steps shrinking from about 0.7 and stops once yamount falls below
        // zero, roughly reversing the swing.
        if (gameObject.tag == "excavator" && !isDigging && yamount >= 0)
        {

            yamount -= 0.005f;
            excavatorbody.transform.Rotate(0, -yamount, 0);

        }
	} //FixedUpdate End

	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {

        }
		
		// While any of these gates is closed, input is ignored and the wheel colliders keep
		// whatever torque they were last given.
		if (!isPaused && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused) {

            ray = hcamera.ScreenPointToRay(Input.mousePosition);

            if (Input.touchCount > 0)
                ray = hcamera.ScreenPointToRay (Input.GetTouch(0).position);

            // Reset every frame so the braking centre of mass applies only while apply_brakes is
            // true.
            rigidbody.centerOfMass = Center_of_Mass;
			GasPad.transform.localRotation = Quaternion.Euler(0,0,0);
			BreakPad.transform.localRotation = Quaternion.Euler(0,0,0);
			
			// The flags persist between frames; power and brake are derived from them afresh
			// below.
			power=0;
			brake=0;
			
			
			int i=0;
			Touch touch;
			int c=Input.touchCount;
			
			// On a phone with no touches, every pressed state is dropped so nothing stays held.
			if(c==0){
				if(  (platform==RuntimePlatform.Android ) || (platform==RuntimePlatform.IPhonePlayer )){
					power=0;
					brake=0;
					apply_brakes=false;
					apply_gas=false;
				}
			}

            touchDown = false;
			
			// Editors and Android take the mouse path (Unity turns touches into mouse input by
			// default). Any other platform, such as iPhone, uses the per-touch loops below.
			if( (platform==RuntimePlatform.OSXEditor) || (platform==RuntimePlatform.WindowsEditor) || (platform==RuntimePlatform.Android) ){
				ray=hcamera.ScreenPointToRay(Input.mousePosition);

				// Brake/gas Raycast
				if( Physics.Raycast(ray,out hit)) {
					
					// Held-button checks keep gas asserted on every frame it is pressed.
					if( Input.GetMouseButton(0) ){
						
						if((hit.collider.gameObject == hornButton) && !EngineStart) {
							audio.PlayOneShot(hornSound);
						}
						if( hit.collider.gameObject == GasPad )
						{
							apply_gas=true;
							apply_brakes=false;

                            touchDown = true;
						}

					}
					
					// Press-only checks, so brake, joystick and gear act once per click instead of
					// once per frame.
					if( Input.GetMouseButtonDown(0) ){
						
						if( hit.collider.gameObject == BreakPad ){
							
							apply_brakes=true;
							apply_gas=false;
							
						}
						
						// A press counts only when no dig animation is running.
						if( hit.collider.gameObject == joystick && !isAnimationFinished){

                            // One load is used up per press.
                            timetopick--;	


							isAnimationFinished = true;
							Debug.Log (hit.collider.gameObject.name);
                            // Toggling isDigging starts the swing in FixedUpdate.
                            isDigging = !isDigging;
                           
                            icecube.transform.localScale -= new Vector3(.1f, .1f,.1f);

                            animation.Stop();
                            GetComponent<Animation>().clip = excAnimation;
                            animation.Play(excAnimation.name);
                            // Digging also holds the brake, so the vehicle stops during the dig.
                            apply_brakes = true;
                            apply_gas = false;
							
							// The sprite shows the opposite state and the flag flips.
							// AnimationComplete later restores joyForward and flips it back, so
							// each press-and-finish cycle ends where it began.
							if (isjoystickup){
                                
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
                            }
							else{
                               
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
                            }

                            isjoystickup = !isjoystickup;

                            // The lock is held for the clip length plus one second.
                            StartCoroutine(AnimationComplete(animation[excAnimation.name].length+1));

						}
						
						if( hit.collider.gameObject == GearPad )
						{
							if( isForwardGear ){
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
							}
							else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
							}
							
							isForwardGear = !isForwardGear;
						}

					}
					
					// A release over gas or brake clears both; a release anywhere else leaves the
					// flags as they were.
					if( Input.GetMouseButtonUp(0) ){
						
						if( Physics.Raycast(ray,out hit) ) {
							
							if( hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								
								power=0;
								brake=0;
								
								apply_brakes=false;
								apply_gas=false;
							}
						}
					}

				
				}
				
				// Pitch rises 0.01 per frame while gas is held, up to about 1.41, and falls 0.02
				// per frame above 1.0. From 1.0 that is about 40 frames up and 20 back down.
				if(touchDown){

					if(carIdle_audio.pitch <= 1.4f){
						carIdle_audio.pitch += 0.01f;
                       
                    }
				}
				else if(!touchDown){

					if(carIdle_audio.pitch > 1.0f){
						carIdle_audio.pitch -= 0.02f;
					}
					else if( carIdle_audio.pitch < 0.0f )
						carIdle_audio.pitch = 0.0f;
				}

			}
			else {
				bool gasPressed = false;
				// First pass: Began handles presses and Ended handles releases for each touch.
				for(i=0;i<c && !isGameOver;i++){
					
					touch = Input.GetTouch(i);
					ray=hcamera.ScreenPointToRay(touch.position);

					
					// For gas/brake
					if( Physics.Raycast(ray,out hit) ) {
						
						if( touch.phase == TouchPhase.Began ){

							if(hit.collider.gameObject == hornButton && StartTheCar ) {
								audio.PlayOneShot(hornSound);
							}

							// Gas needs the idle loop to be playing, so it is refused for the
							// first 2 s after Start.
							if( hit.collider.gameObject == GasPad && carIdle_audio.isPlaying )
							{
								apply_gas=true;
								apply_brakes=false;

                                touchDown = true;
							}
							
							if( hit.collider.gameObject == BreakPad ){
								
								apply_brakes=true;
								apply_gas=false;
								
							}

							if( hit.collider.gameObject == joystick && !isAnimationFinished){

                                timetopick--;
                                isAnimationFinished = true;
                                isDigging = !isDigging;
                                icecube.transform.localScale -= new Vector3(.1f, .1f,.1f);
                                animation.Stop();
                                GetComponent<Animation>().clip = excAnimation;
                                animation.Play(excAnimation.name);
                                apply_brakes = true;
                                apply_gas = false;

                                if (isjoystickup)
                                {

                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyReverse;
                                }
                                else
                                {
                                   
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = joyForward;
                                }
                                isjoystickup = !isjoystickup;

                                StartCoroutine(AnimationComplete(animation[excAnimation.name].length+1));
								
							}
							
							if( hit.collider.gameObject == GearPad )
							{
								if( isForwardGear ){
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
								}
								else{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
								}
								
								isForwardGear = !isForwardGear;
							}
						}
						
						if( touch.phase == TouchPhase.Ended ){
							
							if( hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power=0;
								brake=0;
								
								apply_brakes=false;
								apply_gas=false;
							}
							
						}
						
					
					}

				} // Loop End here

                //Checks if gaspad is found still.
                touchDown = false;
                
                // Second pass: any touch over the gas pad, whatever its phase, counts as holding
                // gas, so a resting finger keeps the throttle on.
                for (i = 0; i < c && !isGameOver; i++)
                {

                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);

                    /* For gas/brake */
                    if (Physics.Raycast(ray, out hit))
                        if (hit.collider.gameObject == GasPad){
                            // IF GAS PAD FOUND
							touchDown = true;
                            break;
                        }
                }

				// Gas is reasserted only while pitch is at or below 1.4. Above that, apply_gas
				// keeps its earlier value.
				if(carIdle_audio.isPlaying && touchDown){

					if(carIdle_audio.pitch <= 1.4f){
						carIdle_audio.pitch += 0.01f;
						apply_gas = true;
						apply_brakes = false;
                    }
				}
                else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch>=1.0f)
                 {
                    carIdle_audio.pitch -= 0.02f;
                    power = 0;
                    brake = 0;
                    apply_gas = false;
				}
			}


			// Gas takes precedence over brake when both flags are set.
			if( apply_gas ){
				GasPad.transform.localRotation = Quaternion.Euler(30,0,0);
				
				if( isForwardGear )
				power= 0.6f;
				else
					power= -0.6f;
				

			}
			else if( apply_brakes  ){
				BreakPad.transform.localRotation = Quaternion.Euler(30,0,0);
				
				rigidbody.centerOfMass = Center_of_Mass_Break;
				// Example: a 1500 kg body gets 75 of brake torque.
				brake= rigidbody.mass*0.05f;
				
			}
			
			// Example: with enginePower 500, power becomes +300 forward or −300 in reverse.
			power *= enginePower;
			
			/* Assigns horizontal rotation to front wheels */
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			
			// Braking clamps all four wheels and removes drive. Otherwise brakes are released and
			// the rear wheels are driven, plus the front pair in four-wheel drive.
			if( brake>0 ){
				
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				
				GetCollider(0).motorTorque = 0;
				GetCollider(1).motorTorque = 0;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}else{
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				GetCollider(2).brakeTorque = 0;
				GetCollider(3).brakeTorque = 0;
				
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				if(	isFourWheelDrive){
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
				
			}
			
			// Setting 0 mirrors the collider steer angle onto the front disks. Any other value
			// yaws them by tilt, e.g. acceleration.x 0.5 gives 10 degrees, while the colliders
			// still steer by steer.
			if(PlayerPrefs.GetInt("steering")==0)
			{
				frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle,0);
				frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
			}
			else
			{
				frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x*20, 0);
				frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x*20, 0);
			}
			if(isTractorTyres)
			{
				foreach(Transform n in tractorTyres)
				{
					// rpm × 6 converts revolutions per minute to degrees per second. Example: 100
					// rpm over a 0.02 s frame turns 12 degrees.
					n.Rotate(GetCollider(0).rpm*6*Time.deltaTime,0,0);
				}
				if(PlayerPrefs.GetInt("steering")==0)
				{
					newfrdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle,0);
					newfrdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
				}
				else
				{
					newfrdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x*20, 0);
					newfrdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x*20, 0);
				}
			}
			tyre[0].Rotate(GetCollider(0).rpm*6*Time.deltaTime,0,0);
			tyre[1].Rotate(GetCollider(1).rpm*6*Time.deltaTime,0,0);
			tyre[2].Rotate(GetCollider(2).rpm*6*Time.deltaTime,0,0);
			tyre[3].Rotate(GetCollider(3).rpm*6*Time.deltaTime,0,0);
				
			
			// The two extra tyres copy wheel 0's rpm.
			if( isGameHasMoreTires){
				tyre[4].Rotate(GetCollider(0).rpm*6*Time.deltaTime,0,0);
				tyre[5].Rotate(GetCollider(0).rpm*6*Time.deltaTime,0,0);
			}
			

			// Re-enables the collision flag once 0.5 s have passed since timeToCollide.
			if( Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable ){

				isCollisionEnable = true;
			}
			
		} // Game Pause Loop
	
	
	}
	
	/// <summary>
	/// Only the idle source is stopped.
	/// </summary>
	public void stopAllSounds(){
	
		
		carIdle_audio.Stop();		
	}

    /// <summary>
    /// Releases the joystick lock and restores the forward joystick sprite after t seconds.
    /// </summary>
    IEnumerator AnimationComplete(float t)
    {
        yield return new WaitForSeconds(t);
        
        isAnimationFinished = false;
        joystick.GetComponent<SpriteRenderer>().sprite = joyForward;
        isjoystickup = !isjoystickup;

    }

    /// <summary>
    /// Ends a dig: it freezes the dig animation and swaps the bucket sand for the snow particles
    /// and dumper sand. After t seconds it clears isDigging, which starts the return swing in
    /// FixedUpdate, and resumes the animation. When no loads remain, it starts gamefinish.
    /// </summary>
    IEnumerator particledelay(float t)
    {
        animation[excAnimation.name].speed = 0;
        excavatorinsand.SetActive(false);
        paticlesofsnow.SetActive(true);
        sandindumper.SetActive(true);
        // loop/6 and loop/2 are integer divisions. With loop 2 the target is (2, 5, 1.5); loop is
        // counted up only afterwards.
        iTween.ScaleTo(sandindumper, iTween.Hash("scale", new Vector3(2f+(loop/6), 4f+(loop/2), 1.5f), "time", 3f, "easeType", iTween.EaseType.easeOutSine));
        loop++;
        yield return new WaitForSeconds(t);
        isDigging = false;
        animation[excAnimation.name].speed =1;
        paticlesofsnow.SetActive(false);
        if (timetopick == 0)
        {
            StartCoroutine("gamefinish", 3);
        }
    }


    /// <summary>
    /// Hides all four controls so no further input reaches the pads.
    /// </summary>
    private void DisableObjects()
    {
        GearPad.SetActive(false);
        BreakPad.SetActive(false);
        joystick.SetActive(false);
        GasPad.SetActive(false);
        
    }

    /// <summary>
    /// Hides the controls, waits t seconds, then turns the "follow"-tagged object to y −170 over
    /// one second. iTween then calls CrusherAnimationStart on this object by name, and
    /// ChangeDimensions is sent up from the main camera.
    /// </summary>
    IEnumerator gamefinish(float t)
    {
        DisableObjects();
        
            yield return new WaitForSeconds(t);
            Debug.Log("IN THE MAIN");
            follow = GameObject.FindGameObjectWithTag("follow");
            iTween.RotateTo(follow, iTween.Hash("y",-170, "time", 1, "onCompleteTarget",gameObject, "onComplete", "CrusherAnimationStart"));
            Camera.main.gameObject.SendMessageUpwards("ChangeDimensions");
        
    }
    /// <summary>
    /// Private, but reached through iTween's onComplete message by name.
    /// </summary>
    private void CrusherAnimationStart()
    {
        GameObject.FindWithTag("crusher").animation.Play("Crusher");
        StartCoroutine("ParticleActive", 2);
    }
    /// <summary>
    /// Shrinks the dumper sand and grows the tractor sand, using the same integer arithmetic. After
    /// three digs loop is 3, giving the dumper (2, 3, 1) and the tractor (2, 5, 1.5).
    /// </summary>
    IEnumerator ParticleActive(float t)
    {
        crushparticles.SetActive(true);
        yield return new WaitForSeconds(t);
        iTween.ScaleTo(sandindumper, iTween.Hash("scale", new Vector3(2f-(loop/6), 4f-(loop/2), 1f), "time", 3f, "easeType", iTween.EaseType.easeOutSine));
        iTween.ScaleTo(tractorsand, iTween.Hash("scale", new Vector3(2f + (loop / 6), 4f + (loop / 2), 1.5f), "time", 3f, "easeType", iTween.EaseType.easeOutSine));
        StartCoroutine("finaldelay", 3);
    }
    /// <summary>
    /// Hides the crush particles after t seconds and opens the success dialog.
    /// </summary>
    IEnumerator finaldelay(float t)
    {
        yield return new WaitForSeconds(t);
        crushparticles.SetActive(false);
        cam.GetComponent<GameDialogs>().Dia_Success();
    }

	/// <summary>
	/// Looks the component up again on each call; Update calls this many times per frame.
	/// </summary>
	WheelCollider GetCollider(int n){
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	public void ApplyBreaks(){
		Debug.Log (transform.name+" breaks");
	}
	
	/// <summary>
	/// Applies brake torque of 90% of the mass for either value and zeroes rear drive. With val
	/// false, the next unpaused Update releases the brakes again when brake is 0.
	/// </summary>
	public void Pause(bool val){
		
		isGameFinished = val;
		isPaused = val;
		
		power=0;
		brake=0;
		
		apply_brakes=false;
		apply_gas=false;
		
		GetCollider(0).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass*0.9f;
		
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
		
	}
	
	/// <summary>
	/// True stops Update's input block and the touch loops.
	/// </summary>
	void SetGameOverWithCrash( bool val){
		isGameOver = val;
	}

	void OnCollisionEnter(Collision collision){

		
		
	} // Collision enter End here

	
	void OnCollisionStay(Collision collision){
		
	} // Collision Stay End here.
	
	/// <summary>
	/// These three checks look only at the first touch's phase.
	/// </summary>
	bool isTouchDown(){
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began)
				return true;
		}
		return false;
	} 
	
	bool isTouchMoved(){
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
				return true;
		}
			return false;
	} 
	
	bool isTouchEnded(){
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
				return true;
		}
		return false;
	} 
	
} // Class End Here
