// The scenes, built in code where the real build has them made in Unity's editor. Sprites, clips
// and sounds are blank placeholders named after their fields.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes {

	// By build index: Level N is build index N+1.
	public static string[] names = new[] { "Menu", "LevelSelection" }.Concat(Enumerable.Range(1, 15).Select(i => "Level" + i)).ToArray();

	/// <summary>
	/// Level() sets these and Vehicle, HorseLevel and ExcavatorLevel read them in the same Build
	/// call, so Level() must run first; they keep the last built level's objects until the next
	/// build.
	/// </summary>
	static GameObject hud, gas, brake, gear, wheel;
	static CameraFollow follow;

	public static void Build(int level) {
		Console.WriteLine("scene " + names[level]);
		// The menu scene gets only a tagged main camera.
		if (level == 0) {
			GameObject cam = Make("Main Camera", null, 0, 0, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
		}
		else if (level == 1) LevelSelectionScene();
		else {
			// Must come before either level builder, since both read the HUD, follow rig, pads and
			// wheel it stores.
			Level();
			// Odd levels (even build indexes) are the horse levels.
			if (level % 2 == 0) HorseLevel();
			else ExcavatorLevel();
		}
	}

	/// <summary>
	/// The position is local, so a child is placed relative to its parent; with no parent it is the
	/// world position.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(string name, GameObject parent, float x, float y, float z, Vector3 size) {
		GameObject g = Make(name, parent, x, y, z);
		g.AddComponent<BoxCollider>().size = size;
		return g;
	}

	// A button or pad, 100 pixels square; on the HUD or at the root it stands 10 in front of the camera.
	static GameObject Button(string name, GameObject parent, float x, float y, string sprite = null) {
		// A child of anything else, such as a dialog, gets local z 0 because its parent already
		// stands at 10, so a dialog's buttons still land at world z 10.
		GameObject g = Box(name, parent, x, y, parent == null || parent == hud ? 10 : 0, Vector3.one);
		if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>(sprite);
		return g;
	}

	/// <summary>
	/// The object starts inactive, so GameObject.Find and tag lookups skip it until something
	/// switches it on.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent) {
		GameObject g = Make(name, parent, 0, 0, 0);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// An asset here is a new instance with only its name set.
	/// </summary>
	static T Asset<T>(string name) where T : UnityEngine.Object, new() {
		return new T { name = name };
	}

	static AnimationClip Clip(string name, float length) {
		AnimationClip clip = Asset<AnimationClip>(name);
		clip.length = length;
		return clip;
	}

	static void LevelSelectionScene() {
		GameObject cam = Make("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		LevelSelection selection = cam.AddComponent<LevelSelection>();
		// Five buttons a row, two units apart: i = 7 (Level8) gives x = -4 + 2·2 = 0 and y = 2 -
		// 2·1 = 0; Level1 is at (-4, 2) and Level15 at (4, -2).
		selection.levels = Enumerable.Range(0, 15).Select(i => Button("Level" + (i + 1), null, -4 + 2 * (i % 5), 2 - 2 * (i / 5), "lock")).ToArray();
		// Every level button starts with its collider off and the "lock" sprite.
		foreach (GameObject level in selection.levels) level.GetComponent<BoxCollider>().enabled = false;
		selection.backBtn = Button("Back", null, -5.5f, 3);
		selection.loading = Hidden("Loading", null);
		selection.bsound = Asset<AudioClip>("bsound");
	}

	static GameObject Dialog(string name, string button) {
		// Dialogs hang on the HUD at z 10 and start hidden; GameDialogs acts on a click by the hit
		// collider's name ("Resume", "Retry", "Next", "Menu"), so renaming a button breaks its
		// action.
		GameObject dialog = Make(name, hud, 0, 0, 10);
		Button(button, dialog, -1, 0);
		Button("Menu", dialog, 1, 0);
		dialog.SetActive(false);
		return dialog;
	}

	// What both kinds of level have: the HUD, the camera rig with the timer and dialogs, the pads
	// and the ground.
	static void Level() {
		// HUD children are offsets from this point: the timer's local (0, 3.2, 10) puts it at
		// world (0, 1003.2, 0), 320 pixels above screen centre through the stub camera.
		hud = Make("HUD Camera", null, 0, 1000, -10);
		hud.AddComponent<Camera>();
		GameObject rig = Make("follow", null, 0, 0, 0);
		rig.tag = "follow";
		follow = rig.AddComponent<CameraFollow>();
		// ChangeDimensions moves the main camera to this local position under the rig.
		follow.crusherView = new Vector3(0, 8, -16);
		// The camera is a child of the rig, so as the rig takes the target's position, the camera
		// stays 3 up and 8 behind.
		GameObject cam = Make("Main Camera", rig, 0, 3, -8);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		TimeController time = cam.AddComponent<TimeController>();
		GameDialogs dialogs = cam.AddComponent<GameDialogs>();
		time.timeTM = Make("Timer", hud, 0, 3.2f, 10).AddComponent<TextMesh>();
		time.buttonPaused = Button("Pause", hud, -6, 3.2f);
		// Both scripts cast their screen rays through the HUD camera, where the pause button and
		// dialogs are.
		time.cam = dialogs.cam = hud.camera;
		dialogs.paused = Dialog("Paused", "Resume");
		dialogs.success = Dialog("Success", "Next");
		dialogs.failed = Dialog("Failed", "Retry");
		dialogs.gameOver = Dialog("GameOver", "Retry");
		dialogs.timesUp = Dialog("TimesUp", "Retry");
		// The pads' common parent, which GameDialogs.DisableVehControls switches on or off as one.
		dialogs.vehControls = Make("VehControls", hud, 0, 0, 10);
		gas = Button("GasPad", dialogs.vehControls, 5, -2.5f, "gas");
		brake = Button("BreakPad", dialogs.vehControls, 3.5f, -2.5f, "brake");
		gear = Button("GearPad", dialogs.vehControls, 5, -1, "gearForward");
		// A 2 by 2 collider on the HUD that each vehicle's Rotation turns as its handle.
		wheel = Box("Wheel", hud, -4.5f, -2, 10, new Vector3(2, 2, 1));
		// A 1000-unit floor from y -2 to 0, tagged "Ground".
		Box("Ground", null, 0, -1, 0, new Vector3(1000, 2, 1000)).tag = "Ground";
	}

	static CarController Vehicle(string name, float x) {
		// Each vehicle stands at (x, 1, 0) with mass 1000 and engine power 500, and all share the
		// one set of HUD pads and wheel.
		GameObject v = Make(name, null, x, 1, 0);
		v.AddComponent<Rigidbody>().mass = 1000;
		v.AddComponent<AudioSource>();
		v.AddComponent<Rotation>().handle = wheel;
		CarController car = v.AddComponent<CarController>();
		car.enginePower = 500;
		car.hcamera = hud.camera;
		car.GasPad = gas;
		car.BreakPad = brake;
		car.GearPad = gear;
		car.gearForward = Asset<Sprite>("gearForward");
		car.gearReverse = Asset<Sprite>("gearReverse");
		car.sound_carIdle = Asset<AudioClip>("sound_carIdle");
		car.sound_raceUp = Asset<AudioClip>("sound_raceUp");
		// Front left, front right, rear left, rear right.
		car.wheels = car.tyre = new[] { "FL", "FR", "RL", "RR" }.Select((c, i) => {
			// Names join the vehicle's name and the corner, so "Truck" gives "TruckFL"; i = 0 (FL)
			// sits at x -1, z 1.5 and i = 3 (RR) at x 1, z -1.5.
			GameObject w = Make(name + c, v, i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
			w.AddComponent<WheelCollider>();
			return w.transform;
		}).ToArray();
		// The two discs sit where the front wheels are.
		car.frdisks = new[] { Make(name + "DiscFL", v, -1, -0.5f, 1.5f).transform, Make(name + "DiscFR", v, 1, -0.5f, 1.5f).transform };
		return car;
	}

	static GameObject Floor(string name, string tag, float x) {
		// A 4 by 4 pad, 0.2 thick, centred 0.1 up, so its top is at 0.2, just above the ground's
		// top at 0.
		GameObject g = Box(name, null, x, 0.1f, 0, new Vector3(4, 0.2f, 4));
		g.tag = tag;
		return g;
	}

	static void HorseLevel() {
		CarController car = Vehicle("Horse", 0);
		GameObject horse = car.gameObject;
		follow.target = horse.transform;
		GameObject wings = Make("Wings", horse, 0, 0.5f, 0);
		// The name matters: the stub Animation gives a state its clip's length only when the state
		// is asked for by the clip's name, so "Take 001" has length 2 and any other name has
		// length 0.
		wings.AddComponent<Animation>().clip = Clip("Take 001", 2);
		GameObject rider = Make("Rider", horse, 0, 1, 0);
		rider.AddComponent<Animation>();
		GameObject controls = Make("Controls", hud, 0, 0, 10);
		EasyJoystick joystick1 = Hidden("Joystick1", controls).AddComponent<EasyJoystick>();
		EasyJoystick joystick2 = Hidden("Joystick2", controls).AddComponent<EasyJoystick>();
		// The one hidden object serves as both HorseController's _50points and Detection's
		// parking, above the parking spot at x 20.
		GameObject points = Hidden("_50points", null);
		points.transform.position = new Vector3(20, 2, 0);
		points.AddComponent<DelItSelf>();

		HorseController horseController = horse.AddComponent<HorseController>();
		horseController.Controller = joystick1;
		horseController.Controller1 = joystick2;
		horseController.animWings = wings;
		horseController.lenght = 3;
		horseController.Controls = controls;
		horseController._50points = points;

		Detection detection = horse.AddComponent<Detection>();
		detection.Controller = joystick1;
		detection.Controller1 = joystick2;
		detection.animWings = wings;
		detection.myman = rider;
		detection.parking = points;
		detection.joystick = controls;
		detection.flyingbtn = Button("FlyButton", hud, 1.5f, -2.5f);
		detection.Arrow = Make("Arrow", null, 20, 3, 0);
		detection.parkingRef = Make("ParkingRef", null, 20, 0.5f, 1);
		// The untagged parking pad is at x 20, the "EVV" pad at x -20, the "Power" box at x 5 and
		// the tree at x 10.
		Floor("Parking", "Untagged", 20);
		Floor("EVV", "EVV", -20);
		Box("Power", null, 5, 1, 0, Vector3.one).tag = "Power";
		Box("Tree", null, 10, 2, 0, new Vector3(1, 4, 1));
	}

	static void ExcavatorLevel() {
		CarController truck = Vehicle("Truck", 0);
		follow.target = truck.transform;
		GameObject fly = Button("FlyButton", hud, 1.5f, -2.5f);
		// The truck level's fly button exists but starts hidden.
		fly.SetActive(false);
		GameObject joystick = Button("Joystick", hud, -1.5f, -2.5f, "joyForward");

		CarController excavator = Vehicle("Excavator", 24);
		GameObject e = excavator.gameObject;
		e.tag = "excavator";
		// Only the truck's Rotation stays on, so the shared wheel steers just the truck.
		e.GetComponent<Rotation>().enabled = false;
		e.AddComponent<Animation>();
		excavator.joystick = joystick;
		excavator.joyForward = Asset<Sprite>("joyForward");
		excavator.joyReverse = Asset<Sprite>("joyReverse");
		excavator.excAnimation = Clip("excAnimation", 4);
		excavator.excavatorbody = Make("ExcavatorBody", e, 0, 1, 0);
		excavator.excavatorinsand = Hidden("ExcavatorInSand", e);
		excavator.sandindumper = Hidden("SandInDumper", e);
		excavator.paticlesofsnow = Hidden("SnowParticles", e);
		excavator.crushparticles = Hidden("CrushParticles", e);
		excavator.icecube = Make("IceCube", e, 3, 0, 0);
		excavator.tractorsand = Make("TractorSand", e, -3, 0, 0);
		// The excavator stays inactive until something switches it on; CameraFollow.ChangeTarget
		// finds it by tag, and tag lookups skip inactive objects, so it must be active by then.
		e.SetActive(false);
		Make("Crusher", null, 30, 1, 0).AddComponent<Animation>().gameObject.tag = "crusher";

		Detection2 detection = truck.gameObject.AddComponent<Detection2>();
		detection.parking = Floor("Parking2", "Untagged", 20);
		detection.parkingRef = Make("ParkingRef2", null, 20, 0.5f, 1);
		// This parking reference is turned 90 degrees about y.
		detection.parkingRef.transform.rotation = Quaternion.Euler(0, 90, 0);
		detection.Arrow = Make("Arrow", null, 20, 3, 0);
		detection.flyingbtn = fly;
		detection.Excavator_parking = e;
		Floor("Plane068", "Untagged", -20);
	}
}
