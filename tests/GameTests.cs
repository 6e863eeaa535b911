/*
 * Plays the game through Host: Host.Start opens a scene by name, and each text command passed to
 * Do goes to Host.Do in order, after which the tests read scene objects, PlayerPrefs and
 * Application state. The game's Debug.Log output, which the stub writes to the console, is
 * captured so its messages can be checked. Parallel runs are turned off because Time, Input,
 * PlayerPrefs and Application are static and shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played through the example host's scenes and commands: one test for each thing it does.
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so each test's log holds only that test's output.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public GameTests() {
		Console.SetOut(log);
	}

	static void Do(params string[] commands) {
		foreach (string c in commands) Host.Do(c);
	}

	static GameObject Find(string name) {
		return Host.Named(name);
	}

	static T Get<T>(string name) where T : class {
		return Find(name).GetComponent<T>();
	}

	static float Torque(string wheel) { return Get<WheelCollider>(wheel).motorTorque; }
	static float Brake(string wheel) { return Get<WheelCollider>(wheel).brakeTorque; }
	static string Sprite(string name) { return Get<SpriteRenderer>(name).sprite.name; }
	/// <summary>
	/// Uses activeInHierarchy, so an object under an inactive parent also counts as inactive.
	/// </summary>
	static bool Active(string name) { return Find(name).activeInHierarchy; }

	[Fact]
	public void LevelSelectionOpensLevelsAndLoadsAClickedOne() {
		Host.Start("LevelSelection");
		Do("pref LevelOpen 2", "wait 0.02");
		Assert.True(Get<BoxCollider>("Level2").enabled);
		Assert.False(Get<SpriteRenderer>("Level2").enabled);
		Assert.False(Get<BoxCollider>("Level3").enabled);
		// Level3 is still closed (its collider is disabled above), so clicking it must leave the
		// loaded level at 1.
		Do("click Level3");
		Assert.Equal(1, Application.loadedLevel);
		GameObject loading = Find("Loading");
		Do("click Level2");
		Assert.True(loading.activeSelf);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Contains("MoPubAds loadAd selection", log.ToString());
		Assert.Contains("MoPubAds showAd selection", log.ToString());
	}

	[Fact]
	public void TimerCountsDownAndPauses() {
		Host.Start("Level1");
		Do("wait 1");
		Assert.Equal("279/280", Get<TextMesh>("Timer").text);
		TimeController timer = Get<TimeController>("Main Camera");
		float left = timer.timeToCompleteLevel;
		Do("click Pause", "wait 2");
		Assert.True(Active("Paused"));
		// At timeScale 0 the stub's deltaTime is 0, which is why the timer below has not moved
		// after two seconds of waiting.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(left, timer.timeToCompleteLevel);
		Do("click Resume", "wait 1");
		Assert.False(Active("Paused"));
		// The extra 0.02 is one frame of Time.deltaTime at timeScale 1 on top of the second
		// waited.
		Assert.Equal(left - 1.02f, timer.timeToCompleteLevel, 3);
	}

	[Fact]
	public void MouseDrivesBrakesAndShiftsGear() {
		Host.Start("Level1");
		Do("wait 0.02");
		Assert.Equal(5.28f, Find("GasPad").transform.localPosition.x, 3);
		Assert.Equal(3.52f, Find("BreakPad").transform.localPosition.x, 3);
		Do("press GasPad", "wait 0.2");
		// Only the rear wheels take torque by default; FourWheelDriveAndLettingGoOffThePad checks
		// the front ones once the fourwheeldrive pref is 1.
		Assert.Equal(300, Torque("HorseRL"));
		Assert.Equal(300, Torque("HorseRR"));
		Assert.Equal(0, Torque("HorseFL"));
		AudioSource idle = Get<CarController>("Horse").carIdle_audio;
		Assert.True(idle.pitch > 1.1f);
		Do("release", "wait 0.2");
		Assert.Equal(0, Torque("HorseRL"));
		Assert.True(idle.pitch < 1.1f);
		Do("press BreakPad");
		Assert.Equal(50, Brake("HorseFL"));
		Assert.Equal(50, Brake("HorseRR"));
		// After the gear click the pad shows reverse and the same gas press gives -300 instead of
		// 300.
		Do("release", "click GearPad", "press GasPad");
		Assert.Equal("gearReverse", Sprite("GearPad"));
		Assert.Equal(-300, Torque("HorseRL"));
	}

	[Fact]
	public void TouchDrivesOnlyOnceTheIdleSoundPlays() {
		Host.Start("Level1");
		// The idle sound has not started after 0.5 seconds, so touching gas gives no torque; after
		// two more seconds it does.
		Do("platform IPhonePlayer", "touch GasPad", "wait 0.5");
		Assert.Equal(0, Torque("HorseRL"));
		Do("lift", "wait 2", "touch GasPad");
		Assert.Equal(300, Torque("HorseRL"));
		Do("lift", "wait 0.02");
		Assert.Equal(0, Torque("HorseRL"));
	}

	[Fact]
	public void WheelSteersTheFrontWheels() {
		Host.Start("Level1");
		// Pressing the wheel at (0, 100) and dragging to (100, 0) is a quarter turn: 90 degrees of
		// wheel give a steer angle of 5, the same 1/18 ratio that turns the 270-degree stop into
		// 15 degrees.
		Do("wait 0.02", "press Wheel 0 100", "mouse 100 0");
		Assert.Equal(5, Get<WheelCollider>("HorseFL").steerAngle, 3);
		Assert.Equal(5, Find("HorseDiscFR").transform.eulerAngles.y, 3);
		Do("release");
		Assert.Equal(0, Get<WheelCollider>("HorseFR").steerAngle);
		Do("pref steering 1", "tilt 0.5", "wait 0.02");
		Assert.Equal(10, Find("HorseDiscFL").transform.eulerAngles.y, 3);
	}

	// The excavator is reached as in play: the truck parks and the excavator takes over.
	static void Park() {
		Host.Start("Level2");
		Do("move Truck 20 1 0", "wait 3.1");
	}

	[Fact]
	public void JoystickDigsOneLoad() {
		Park();
		Do("press Joystick", "release");
		// Each dig shrinks IceCube's x scale by 0.1, from 1 to 0.9, then 0.8.
		Assert.Equal(0.9f, Find("IceCube").transform.localScale.x, 3);
		Assert.Equal("excAnimation", Get<Animation>("Excavator").playing);
		Assert.Equal(50, Brake("ExcavatorRL"));
		Assert.Equal("joyReverse", Sprite("Joystick"));
		Do("wait 1", "press Joystick", "release");
		// The second press comes while the joystick still shows reverse, so it digs nothing and
		// the scale stays 0.9.
		Assert.Equal(0.9f, Find("IceCube").transform.localScale.x, 3);
		Assert.True(Find("ExcavatorBody").transform.eulerAngles.y > 0);
		Do("wait 3");
		Assert.True(Find("SandInDumper").transform.localScale.y > 1);
		Do("wait 1.1");
		// After 1 + 3 + 1.1 = 5.1 seconds the joystick is back to forward and accepts the next
		// load, the same wait the three-load loop uses.
		Assert.Equal("joyForward", Sprite("Joystick"));
		Do("press Joystick", "release");
		Assert.Equal(0.8f, Find("IceCube").transform.localScale.x, 3);
		// A fresh Level2 on the touch platform checks that a touch and lift digs like a mouse
		// press and release.
		Host.Start("Level2");
		Do("platform IPhonePlayer", "move Truck 20 1 0", "wait 3.1", "touch Joystick", "lift");
		Assert.Equal(0.9f, Find("IceCube").transform.localScale.x, 3);
	}

	// Success opens the next level, and never closes one already open.
	[Theory]
	[InlineData(0, 3)]
	[InlineData(10, 10)]
	public void ThirdLoadFinishesTheLevel(int open, int opened) {
		Park();
		// Set after parking, so the success handler reads this value: 0 becomes 3 (the level after
		// Level2), while 10 is left as it is.
		PlayerPrefs.SetInt("LevelOpen", open);
		for (int i = 0; i < 3; i++) Do("press Joystick", "release", "wait 5.1");
		Assert.False(Active("GasPad"));
		Do("wait 4");
		Assert.Equal(190, Find("follow").transform.eulerAngles.y, 1);
		Assert.Equal("Crusher", Get<Animation>("Crusher").playing);
		Assert.Equal(8, Find("Main Camera").transform.localPosition.y);
		Do("wait 6");
		Assert.Equal(3, Find("SandInDumper").transform.localScale.y, 2);
		Assert.True(Active("Success"));
		// Splitting on the message gives two parts only when it was logged exactly once.
		Assert.Equal(2, log.ToString().Split("IN THE MAIN").Length);
		Assert.Equal(opened, PlayerPrefs.GetInt("LevelOpen"));
		Do("click Next");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void TruckParksAndHandsOverToTheExcavator() {
		Host.Start("Level2");
		Do("move Truck 20 1 0", "wait 0.02");
		GameObject truck = Find("Truck");
		// The truck is placed at z 1, not the z 0 it was moved to, and turned to face 90 degrees.
		Assert.Equal(new Vector3(20, 1, 1).ToString(), truck.transform.position.ToString());
		Assert.Equal(90, truck.transform.eulerAngles.y, 3);
		Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(900, Brake("TruckFL"));
		Assert.False(Active("Arrow"));
		Assert.True(Active("FlyButton"));
		Assert.False(truck.GetComponent<Rotation>().enabled);
		Assert.False(Active("Excavator"));
		Do("wait 3.1");
		Assert.True(Get<Rotation>("Excavator").enabled);
		Assert.Equal(24, Find("follow").transform.position.x);
		// The collision with Plane068 fails the level even after the handover.
		Do("send Truck OnCollisionEnter Plane068");
		Assert.True(Active("Failed"));
	}

	[Fact]
	public void HorseFliesAndLands() {
		Host.Start("Level1");
		Do("wait 0.02", "send Horse OnbtnFly");
		Assert.Equal("Take 001", Get<Animation>("Wings").playing);
		Assert.False(Active("VehControls"));
		Assert.True(Active("Joystick1"));
		Do("wait 3.5");
		Assert.False(Get<Rigidbody>("Horse").useGravity);
		Assert.True(Get<EasyJoystick>("Joystick1").enableYaxis);
		// Compared to one decimal, so the height reads 410 once the horse is held near 409.99 or
		// above.
		Do("move Horse 0 409.99 0", "wait 0.5");
		Assert.Equal(410, Find("Horse").transform.localPosition.y, 1);
		Do("send Horse OnbtnFly", "wait 3.5");
		Assert.True(Active("VehControls"));
		Assert.False(Active("Joystick1"));
		Assert.True(Get<Rigidbody>("Horse").useGravity);
	}

	[Fact]
	public void FlyingHorseParksWithItsWingsFolded() {
		Host.Start("Level1");
		Do("wait 0.02", "send Horse OnbtnFly", "wait 3.6", "move Horse 20 1 0", "wait 0.02");
		GameObject horse = Find("Horse");
		Assert.False(horse.GetComponent<HorseController>().enabled);
		Assert.True(horse.GetComponent<Rigidbody>().isKinematic);
		// Unlike the walking horse in WalkingHorseParksOnceAndKeepsItsWings, the flying one is
		// placed at y 0.5, and its wings animation plays backwards at -0.35 to fold.
		Assert.Equal(new Vector3(20, 0.5f, 1).ToString(), horse.transform.position.ToString());
		Assert.Equal("Take 001", Get<Animation>("Rider").playing);
		Assert.False(Active("Arrow"));
		Assert.True(Active("_50points"));
		Assert.Equal(-0.35f, Get<Animation>("Wings")["Take 001"].speed);
		Assert.False(Active("Joystick1"));
	}

	[Fact]
	public void DialogsRetryAndGoToTheMenu() {
		Host.Start("Level2");
		// While the Failed dialog shows, pressing gas gives no torque.
		Do("wait 0.02", "send Truck OnCollisionEnter Plane068", "press GasPad");
		Assert.True(Active("Failed"));
		Assert.Equal(0, Torque("TruckRL"));
		Do("release", "click Retry", "wait 0.02");
		// Retry reloads the same scene, index 3, and the dialog is gone after a frame.
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(Active("Failed"));
		Do("send Truck OnCollisionEnter Plane068", "click Menu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FloatingPointsRise() {
		Host.Start("Level1");
		Do("move Horse 20 1 0", "wait 0.02");
		float y = Find("_50points").transform.localPosition.y;
		Do("wait 0.2");
		// The points object rises one unit over the 0.2-second wait.
		Assert.Equal(y + 1, Find("_50points").transform.localPosition.y, 3);
	}

	[Fact]
	public void VehicleCalls() {
		Host.Start("Level1");
		Do("wait 2.1", "click GearPad", "send Horse Default");
		CarController car = Get<CarController>("Horse");
		Assert.Equal("gearForward", Sprite("GearPad"));
		Assert.True(car.carIdle_audio.isPlaying);
		Do("send Horse stopAllSounds");
		Assert.False(car.carIdle_audio.isPlaying);
		Do("send Horse SoundPlayOneTime");
		Assert.False(car.soundPlay);
		Do("send Horse SoundStop");
		Assert.True(car.soundPlay);
		Assert.False(car.soundStopFlag);
		Do("send Horse ApplyBreaks");
		Assert.Contains("Horse breaks", log.ToString());
		// With isGameStarted false the gas pad gives no torque, and Pause true sets every brake to
		// 900.
		Do("send Horse isGameStarted false", "press GasPad");
		Assert.Equal(0, Torque("HorseRL"));
		Do("release", "send Horse Pause true");
		Assert.Equal(900, Brake("HorseFR"));
		Assert.Equal(0, Torque("HorseRL"));
	}

	// The rules the game rests on.

	[Theory]
	[InlineData(0, 1)]
	[InlineData(20, 15)]
	public void LevelOpenIsKeptBetweenOneAndFifteen(int stored, int open) {
		Host.Start("LevelSelection");
		// With 0 no pref is set at all, so the stub's GetInt returns its default 0 before the
		// selection screen clamps it to 1; 20 is cut down to 15.
		if (stored > 0) Do("pref LevelOpen " + stored);
		Do("wait 0.02");
		Assert.Equal(open, PlayerPrefs.GetInt("LevelOpen"));
		Assert.True(Get<BoxCollider>("Level" + open).enabled);
	}

	[Theory]
	[InlineData("click Back")]
	[InlineData("key Escape")]
	public void BackAndEscapeLoadTheMenu(string command) {
		Host.Start("LevelSelection");
		Do("wait 0.02", command);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TimeUpShowsItsDialog() {
		Host.Start("Level2");
		// Level2 allows 100 seconds: at 99.9 the dialog is not shown yet, after 100.1 it is and
		// the timer reads 0 of 100.
		Do("wait 99.9");
		Assert.False(Active("TimesUp"));
		Do("wait 0.2");
		Assert.True(Active("TimesUp"));
		Assert.Equal("0/100", Get<TextMesh>("Timer").text);
	}

	[Fact]
	public void FourWheelDriveAndLettingGoOffThePad() {
		Host.Start("Level1");
		Do("pref fourwheeldrive 1", "press GasPad");
		Assert.Equal(300, Torque("HorseFL"));
		// The release happens at (0, 200), away from the pad, and the rear torque stays at 300;
		// only pressing the brake pad clears the drive torque.
		Do("mouse 0 200", "release");
		Assert.Equal(300, Torque("HorseRL"));
		Do("press BreakPad");
		Assert.Equal(0, Torque("HorseFL"));
	}

	[Fact]
	public void SteeringStopsAt270Degrees() {
		Host.Start("Level1");
		// Four quarter turns ask for 360 degrees, but the total rotation stops at 270.
		Do("wait 0.02", "press Wheel 0 100", "mouse 100 0", "mouse 0 -100", "mouse -100 0", "mouse 0 100");
		Assert.Equal(270, Get<Rotation>("Horse").totalRotation, 3);
		Assert.Equal(15, Get<WheelCollider>("HorseFL").steerAngle, 3);
	}

	[Fact]
	public void FlightMeetsObstaclesGroundAndPickups() {
		Host.Start("Level1");
		Do("wait 0.02", "send Horse OnTriggerEnter Power", "send Horse OnbtnFly", "wait 3.6");
		Assert.False(Active("Power"));
		// The horse is tilted to (20, 30, 10); after hitting the tree its x and z angles are
		// cleared and only the 30-degree yaw remains.
		Do("move Horse 0 50 0 20 30 10", "send Horse OnCollisionEnter Tree", "wait 0.3");
		Assert.Equal(new Vector3(0, 30, 0).ToString(), Find("Horse").transform.eulerAngles.ToString());
		Do("send Horse OnCollisionEnter Ground", "wait 0.4");
		// Touching the ground sets isMoveUp for a moment: still set after 0.4 seconds, cleared
		// after 0.5, when the ground controls are back.
		Assert.True(HorseController.isMoveUp);
		Do("wait 0.1");
		Assert.False(HorseController.isMoveUp);
		Assert.True(Active("VehControls"));
	}

	[Theory]
	[InlineData("move Horse 0 1 0 180 0 0")]
	[InlineData("move Horse -20 1 0")]
	public void UpsideDownOverGroundOrOverEvvIsGameOver(string move) {
		Host.Start("Level1");
		Do("wait 0.02");
		Assert.False(Active("GameOver"));
		Do(move, "wait 0.02");
		Assert.True(Active("GameOver"));
	}

	[Fact]
	public void WalkingHorseParksOnceAndKeepsItsWings() {
		Host.Start("Level1");
		// The second move back to the same spot must not park the horse again: its position stays
		// as moved, with no snap, and the wings keep their forward speed of 1.
		Do("move Horse 20 1 0", "wait 0.02", "move Horse 20 1 0", "wait 0.02");
		Assert.Equal(new Vector3(20, 1, 0).ToString(), Find("Horse").transform.position.ToString());
		Assert.Equal(1, Get<Animation>("Wings")["Take 001"].speed);
		Assert.True(Get<AudioSource>("Horse").enabled);
	}
}
