// The host, in the engine's place: it registers the four scenes in build order and builds each as
// its scripts expect (there are no scene files, and all art is blank placeholders), runs frames,
// turns the typed commands into clicks, presses, keys, drags and the arrow's collisions, and prints
// what a player would see after each command.
using System;
using System.Text;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The hold-to-shoot area: what a press and a release on it call.
/// </summary>
public class Hold : MonoBehaviour {
	/// <summary>
	/// Run's down and up commands call these delegates on the HoldArea object; BuildLevel points
	/// them at the gamecontroller's press and release handlers.
	/// </summary>
	public Action down, up;
}

public static class Host {
	/// <summary>
	/// Level-selection stars and medals start in this colour, and View prints an image as dark only
	/// when its colour equals this one and as white for any other colour, so a star set to
	/// Color.white prints white.
	/// </summary>
	static readonly Color dark = new Color (0.3f, 0.3f, 0.3f, 1);

	/// <summary>
	/// The registration order is the build order, so the scene indices run MainMenu 0,
	/// Vehicleselect 1, LevelSelection 2, Level1 3; each lambda or method builds its scene's
	/// objects when that scene is loaded.
	/// </summary>
	static Host () {
		// MainMenu holds only a Play button with no parent, and the button loads Vehicleselect.
		Engine.AddScene ("MainMenu", () => Btn ("Play", null, () => Application.LoadLevel ("Vehicleselect")));
		Engine.AddScene ("Vehicleselect", BuildVehicleSelect);
		Engine.AddScene ("LevelSelection", BuildLevelSelection);
		Engine.AddScene ("Level1", BuildLevel);
	}

	static void Main () {
		// Start has to come before the first View so that MainMenu is built and its scripts have
		// started.
		Start ();
		Console.Write (View ());
		string line;
		// One command is read per line until standard input ends, and the screen is printed after
		// each command.
		while ((line = Console.ReadLine ()) != null) {
			Console.Write (Run (line));
		}
	}

	/// <summary>
	/// Starts the game in MainMenu.
	/// </summary>
	public static void Start () {
		Time.timeScale = 1;
		// LoadLevel only asks for the scene; the first frame that Step runs builds it at its end,
		// and the second frame starts MainMenu's scripts.
		Application.LoadLevel ("MainMenu");
		Step ();
	}

	/// <summary>
	/// Carries out one command, runs at least one frame and returns the screen.
	/// </summary>
	public static string Run (string command) {
		// Repeated spaces give no empty words, so a blank or space-only line has zero words, falls
		// to the default case and returns the help text without running a frame.
		string[] word = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// GameObject.Find searches only active objects in the scene, so of the Btn_Retry buttons
		// on the complete, failed and pause panels it finds the one on a shown panel; an unknown
		// name leaves target null, and the command then does nothing but still runs a frame.
		GameObject target = word.Length > 1 ? GameObject.Find (word [1]) : null;
		switch (word.Length > 0 ? word [0] : "") {
		case "click":
			target?.GetComponent<Button> ()?.Click ();
			break;
		case "down":
			target?.GetComponent<Hold> ()?.down ();
			break;
		case "up":
			target?.GetComponent<Hold> ()?.up ();
			break;
		case "key":
			// The key name must match a KeyCode member exactly, such as Escape; Enum.Parse throws
			// on any other word.
			Input.Press (Enum.Parse<KeyCode> (word [1]));
			break;
		case "drag":
			// The drag starts at the screen centre and is spread over frames so that scripts see
			// the press, the move and the release in turn; for drag 40 -10 the mouse goes down at
			// the centre, a frame runs, the mouse moves by (40, -10), a frame runs, and the
			// release is seen in the frame at the end of Run.
			Vector3 from = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			Vector3 to = from + new Vector3 (Number (word [1]), Number (word [2]), 0);
			Input.Mouse (true, from);
			Step ();
			Input.Mouse (true, to);
			Step ();
			Input.Mouse (false, to);
			break;
		case "hit":
			// game.Arrow is made to collide with the named object, so its OnCollisionEnter gets
			// the target as the hit object and the target's position as the contact point; without
			// a game, an arrow or a target, only the closing frame runs.
			gamecontroller game = UnityEngine.Object.FindObjectOfType<gamecontroller> ();
			if (game && game.Arrow && target) {
				Engine.Collide (game.Arrow, target);
			}
			break;
		case "wait":
			// The loop starts at 1 because Run steps once more after the switch, so wait S runs
			// round(S / 0.02) frames in all; wait 1 runs 49 frames here plus 1, and wait 0.01
			// rounds 0.5 to even, which is 0, so it runs only the closing frame. A scene load
			// during the wait adds one frame.
			for (int i = 1; i < Math.Round (Number (word [1]) / Engine.frameTime); i++) {
				Step ();
			}
			break;
		default:
			// An unknown command returns the help text at once, and no frame runs.
			return "commands: click NAME, down NAME, up NAME, key Escape, drag DX DY, hit NAME, wait SECONDS\n";
		}
		// Every known command ends with a frame, so scripts act on the click, press, key or
		// collision before the screen is read.
		Step ();
		return View ();
	}

	/// <summary>
	/// The scene's name, then its active texts, buttons and images, and the aim, in scene order.
	/// </summary>
	public static string View () {
		StringBuilder screen = new StringBuilder ("== " + Application.loadedLevelName + "\n");
		// Only components of active objects in the scene are found, so hidden panels and prefabs
		// don't print; they come in the order their objects were created and, within one object,
		// in the order their components were added.
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component> ()) {
			if (c is Text t) {
				screen.Append ("text " + t.name + ": " + t.text + "\n");
			} else if (c is Button b) {
				screen.Append ("button " + b.name + (b.interactable ? "" : " (can't press)") + "\n");
			} else if (c is Image i) {
				// An image also shows its override sprite's name when it has one, such as a car
				// sprite, and its width with one decimal when the rect's width isn't zero, so a
				// width of 120 prints as width 120.0.
				screen.Append ("image " + i.name + ": " + (i.enabled ? "shown " : "hidden ") + (i.color == dark ? "dark" : "white")
					+ (i.overrideSprite ? " " + i.overrideSprite.name : "")
					+ (i.rectTransform.sizeDelta.x != 0 ? " width " + i.rectTransform.sizeDelta.x.ToString ("0.0") : "") + "\n");
			} else if (c is rotate) {
				// The angles come from the rig's local rotation, each between 0 and 360, so a tilt
				// of 5 degrees the other way prints 355 rather than -5.
				Vector3 angles = c.transform.localEulerAngles;
				screen.Append ("aim: " + angles.x.ToString ("0") + ", " + angles.y.ToString ("0") + "\n");
			}
		}
		return screen.ToString ();
	}

	// One frame, and another after a scene load, so that the new scene's scripts have started.
	static void Step () {
		// A load asked for during the second frame is built at the end of that frame, but no third
		// frame follows, so the scripts of that scene start only on the next command's frame.
		if (Engine.Frame ()) {
			Engine.Frame ();
		}
	}

	static float Number (string word) {
		// InvariantCulture makes a number such as 0.5 parse the same whatever the machine's
		// locale; a word that isn't a number throws.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Builds the car choice screen and fills CarSelection's fields with it, for two cars and one
	/// lock icon.
	/// </summary>
	static void BuildVehicleSelect () {
		GameObject root = Obj ("Vehicleselect");
		CarSelection cars = root.AddComponent<CarSelection> ();
		cars.TotalCoin = Label ("TotalCoin", root);
		cars.insufficient = Label ("insufficient", root);
		cars.lockIcon = new[] { Add<Image> ("lockIcon", root) };
		// The sprites carry names so that View's image line shows which car is on display.
		cars.car = new[] { new Sprite { name = "car1" }, new Sprite { name = "car2" } };
		cars.car_ = Add<Image> ("car_", root);
		// checkLockIcon turns Next off at car 1, so Next goes back and Prev forward.
		Btn ("Next", root, cars.left_bttn);
		Btn ("Prev", root, cars.right_bttn);
		// Each car button selects its car by number, 1 or 2.
		Btn ("car1_bttn", root, () => cars.busselection (1));
		Btn ("car2_bttn", root, () => cars.busselection (2));
		cars.buy = Btn ("Buy_bttn", root, cars.Buy_bttn);
		cars.BuyText = new[] { Label ("BuyText", Obj ("BuyLabel", root), "BUY").gameObject };
		// The cost text sits under CostLabel, which starts inactive, so View doesn't list CostText
		// until a script turns CostLabel on.
		GameObject cost = Obj ("CostLabel", root);
		cost.SetActive (false);
		cars.CostText = new[] { Label ("CostText", cost).gameObject };
		cars.specs = Images ("spec", 4, root);
		cars.storePanel = Obj ("storePanel", root);
		Label ("storeTitle", cars.storePanel, "STORE");
		Btn ("storeBttn", root, cars.storeBttn);
		Btn ("Select_bttn", root, cars.Select_bttn);
		Btn ("Drive_bttn", root, cars.Drive_bttn);
		Btn ("Back_bttn", root, cars.Back_bttn);
	}

	static void BuildLevelSelection () {
		GameObject root = Obj ("LevelSelection");
		root.AddComponent<AudioSource> ();
		LevelSelection levels = root.AddComponent<LevelSelection> ();
		levels.btnContainer = Add<Image> ("btnContainer", root);
		// Child 0 the number, child 1 three stars, child 2 the medal.
		for (int i = 1; i <= 20; i++) {
			// Each of the 20 level buttons, 1_Level to 20_Level, sits under btnContainer and hands
			// bttnDown an event whose selectedObject is the clicked button, so clicking 7_Level
			// gives the handler the 7_Level object.
			GameObject button = Selecting (i + "_Level", levels.btnContainer.gameObject, levels.bttnDown).gameObject;
			Label (i + "_Number", button);
			foreach (Image star in Images (i + "_Star", 3, Obj (i + "_Stars", button))) {
				// Stars and medals start dark, so View reports them as dark until their colour is
				// changed.
				star.color = dark;
			}
			Add<Image> (i + "_Medal", button).color = dark;
		}
		Btn ("left_bttn", root, levels.left_bttn);
		Btn ("right_bttn", root, levels.right_bttn);
		Btn ("LevelSelection_Back", root, levels.LevelSelection_Back);
	}

	static void BuildLevel () {
		GameObject root = Obj ("GameController");
		gamecontroller game = root.AddComponent<gamecontroller> ();
		UIHandler ui = root.AddComponent<UIHandler> ();
		Sound sound = root.AddComponent<Sound> ();
		sound.bow = new AudioClip { name = "bow" };
		sound.hit = new AudioClip { name = "hit" };
		Level level = root.AddComponent<Level> ();
		// The task-text row and the timer follow the score type: 0 rings, 1 red targets.
		level.timer = level.scoreType;
		level.bg_ = new int [20];
		level.bullEyeType = new int [20];
		level.bullEyePostion = new int [20];
		// Every level gets target type 0, the one entry of game.BullEye, and its background and
		// target position alternate between 0 and 1, within the two backgrounds and the two
		// BullEyePosition children built below; level index 3 gets 1 and index 4 gets 0.
		for (int i = 0; i < 20; i++) {
			level.bg_ [i] = level.bullEyePostion [i] = i % 2;
		}
		root.AddComponent<AD> ();

		GameObject canvas = Obj ("Canvas");
		// ui.UI and panel are the same array, so UIHandler.panel shows and hides these very
		// objects by index: 0 play, 1 intro, 2 complete, 3 failed, 4 pause, 5 get ready, 6 firing,
		// 7 hit points, 8 banner.
		GameObject[] panel = ui.UI = new GameObject [9];
		for (int i = 0; i < panel.Length; i++) {
			panel [i] = Obj ("Panel" + i, canvas);
		}
		ScreenPanel play = panel [0].AddComponent<ScreenPanel> ();
		play.RuningGameState = new[] { Label ("Score", panel [0]), Label ("Arrows", panel [0]) };
		play.currentarrow = Obj ("currentarrow", panel [0]);
		// All six arrow icons start inactive.
		foreach (Image icon in Images ("ArrowIcon", 6, play.currentarrow)) {
			icon.gameObject.SetActive (false);
		}
		LevelStart intro = panel [1].AddComponent<LevelStart> ();
		intro.taskTextField = Labels ("Task", 3, panel [1]);
		intro.stateTextField = Labels ("State", 5, panel [1]);
		intro.stageLevel = Label ("stageLevel", panel [1]);
		LevelComplete complete = panel [2].AddComponent<LevelComplete> ();
		complete.taskTextField = Labels ("Task", 3, panel [2]);
		complete.stateTextField = Labels ("State", 3, panel [2]);
		complete.star = Images ("Star", 3, panel [2]);
		complete.LevelCoin = Label ("LevelCoin", panel [2]);
		complete.TotalCoin = Label ("TotalCoin", panel [2]);
		complete.LevelScore = Label ("LevelScore", panel [2]);
		LevelFailed failed = panel [3].AddComponent<LevelFailed> ();
		failed.LevelCoin = Label ("LevelCoin", panel [3]);
		failed.TotalCoin = Label ("TotalCoin", panel [3]);
		Pause pause = panel [4].AddComponent<Pause> ();
		pause.taskTextField = Labels ("Task", 3, panel [4]);
		pause.stateTextField = Labels ("State", 3, panel [4]);
		pause.star = Images ("Star", 3, panel [4]);
		// Row i holds the buttons of panel i, so rows 5 and 6 put Btn_getReady and
		// Btn_FireInTheHole on panels 5 and 6, and panels 7 and 8 get no buttons.
		string[][] buttons = {
			new[] { "Btn_Pause" }, new[] { "Btn_OK" }, new[] { "Btn_Next", "Btn_Retry", "Btn_Level", "Btn_Menu" },
			new[] { "Btn_Retry", "Btn_Level", "Btn_Menu" }, new[] { "Btn_Resume", "Btn_Retry", "Btn_Menu" },
			new[] { "Btn_getReady" }, new[] { "Btn_FireInTheHole" }
		};
		for (int i = 0; i < buttons.Length; i++) {
			foreach (string name in buttons [i]) {
				// Every panel button goes to the one buttonHandler, and the event carries the
				// clicked button's object.
				Selecting (name, panel [i], game.buttonHandler);
			}
		}
		ui.fireTrigger = Add<Slider> ("fireTrigger", panel [6]);
		// The fire trigger starts at its maxValue.
		ui.fireTrigger.value = ui.fireTrigger.maxValue;
		Hold hold = Add<Hold> ("HoldArea", panel [6]);
		hold.down = game.onMouseDown;
		hold.up = game.onMouseUp;
		Label ("HitPoints", Obj ("HitPointsBox", panel [7]));
		Label ("Banner", panel [8]);
		// The timer label hangs on the canvas and not on a panel, so UIHandler.panel never hides
		// it.
		ui.timer = Label ("Timer", canvas).gameObject;

		GameObject aim = Obj ("AimRig");
		// The rig carries rotate and the camera that rotate is given; View reads the aim from this
		// object.
		aim.AddComponent<rotate> ().MainCamera = aim.AddComponent<Camera> ();
		// Bow sits one unit ahead of the rig, and ArrowSpawn sits one more unit ahead of the bow,
		// at local (0, 0, 1) each.
		GameObject bow = Obj ("Bow", aim, new Vector3 (0, 0, 1));
		Obj ("ArrowSpawn", bow, new Vector3 (0, 0, 1));
		// Player's order is StandView, aim rig, bow, arrow prefab; the arrow, as a prefab, stays
		// out of the scene.
		game.Player = new[] { Obj ("StandView"), aim, bow, ArrowPrefab () };
		string[] archers = { "Archer1", "Archer2", "Archer1Aiming", "Archer2Aiming" };
		game.Players = new GameObject [archers.Length];
		for (int i = 0; i < archers.Length; i++) {
			game.Players [i] = Obj (archers [i]);
			// The first two archers get Idle as their clip, and the two aiming archers get Aim.
			game.Players [i].AddComponent<Animation> ().clip = i < 2 ? "Idle" : "Aim";
		}
		game.BG_ = new[] { Obj ("Background1"), Obj ("Background2") };
		game.BgPosition = Obj ("BgPosition");
		game.Camera = Obj ("MainCamera");
		game.Camera.AddComponent<Camera> ();
		game.playerArrow = Obj ("PlayerArrow", bow);
		game.playerArrow.AddComponent<MeshRenderer> ();
		game.sfxCamera = Obj ("sfxCamera");
		game.sfxCamera.AddComponent<FollowArrow> ();
		// The lens camera under sfxCamera starts disabled.
		Add<Camera> ("sfxCameraLens", game.sfxCamera).enabled = false;
		// Ground is the only object tagged Ground.
		Obj ("Ground").tag = "Ground";
		game.BullEyePosition = Obj ("BullEyePosition");
		// The two target positions are 60 units ahead, and 80 units ahead and 5 to the side.
		Obj ("BullEyePosition0", game.BullEyePosition, new Vector3 (0, 0, 60));
		Obj ("BullEyePosition1", game.BullEyePosition, new Vector3 (5, 0, 80));
		game.BullEye = new[] { BullEye () };
	}

	// Child 0 the shaft, child 1 the spinning fletching.
	static GameObject ArrowPrefab () {
		// As a prefab the arrow and its parts stay out of the scene, while copies made by
		// Instantiate enter it; a copy's references to its own parts are remapped, but
		// ballon_blast still points at the BalloonBlast prefab.
		GameObject arrow = Prefab ("Arrow");
		arrow.AddComponent<Arrow> ().ballon_blast = Prefab ("BalloonBlast");
		arrow.AddComponent<MeshCollider> ();
		arrow.AddComponent<MeshRenderer> ();
		Obj ("Shaft", arrow);
		GameObject fletching = Obj ("Fletching", arrow);
		fletching.AddComponent<MeshRenderer> ();
		fletching.AddComponent<AS_rotation> ();
		return arrow;
	}

	// A target of every kind that Arrow handles, each named with its points after the first '_'.
	static GameObject BullEye () {
		GameObject bullEye = Prefab ("BullEye");
		// The eleven rings, ring_1 to ring_11, share the tag Target, while every other target is
		// tagged with its own name.
		for (int i = 1; i <= 11; i++) {
			Obj ("ring_" + i, bullEye).tag = "Target";
		}
		Target ("Target_2", bullEye).AddComponent<Animator> ();
		Target ("Target_3", Obj ("Stand_3", bullEye));
		Ypostion bucket = Obj ("Bucket", bullEye).AddComponent<Ypostion> ();
		// The bucket has two heights: Height_0 at the bullseye's origin and Height_1 two units up.
		bucket.yPostion = new[] { Obj ("Height_0", bullEye).transform, Obj ("Height_1", bullEye, new Vector3 (0, 2, 0)).transform };
		FixedRotation tilt = Obj ("Tilt", bucket.gameObject).AddComponent<FixedRotation> ();
		// Water is created first, so it is the tilt's child 0, the child that levelType4 shows.
		Obj ("Water", tilt.gameObject).SetActive (false);
		// targetObject starts as Upright itself, so the tilt eases toward upright until it is
		// retargeted; Poured is turned 90 degrees about z.
		tilt.targetObject = tilt.defaultRotation = Obj ("Upright", bullEye).transform;
		tilt.targetRotation = Obj ("Poured", bullEye).transform;
		tilt.targetRotation.localEulerAngles = new Vector3 (0, 0, 90);
		GameObject pail = Target ("Target_4", tilt.gameObject);
		pail.AddComponent<MeshCollider> ();
		levelType4 pour = pail.AddComponent<levelType4> ();
		pour.fixedRotation = tilt;
		pour.yposition = bucket;
		Target ("Target_5", bullEye);
		Target ("Target_6", Obj ("Stand_6", bullEye));
		Target ("Target_7", Obj ("Balloons", bullEye));
		GameObject fruit = Target ("Target_8", bullEye);
		fruit.AddComponent<MeshRenderer> ();
		fruit.AddComponent<MeshCollider> ();
		// Both halves of the fruit start with their renderers off.
		for (int i = 0; i < 2; i++) {
			Add<MeshRenderer> ("Half_" + i, fruit).enabled = false;
		}
		return bullEye;
	}

	static GameObject Obj (string name, GameObject parent = null, Vector3 position = default(Vector3)) {
		GameObject obj = new GameObject (name);
		if (parent) {
			obj.transform.parent = parent.transform;
		}
		// The local position is set after the parent because setting the parent keeps the world
		// position; the given position is therefore relative to the parent, as Bow's (0, 0, 1) is
		// relative to AimRig.
		obj.transform.localPosition = position;
		return obj;
	}

	static GameObject Prefab (string name) {
		GameObject obj = Obj (name);
		Engine.Prefab (obj);
		return obj;
	}

	static GameObject Target (string name, GameObject parent) {
		GameObject target = Obj (name, parent);
		// The tag repeats the name, for example Target_4.
		target.tag = name;
		return target;
	}

	static T Add<T> (string name, GameObject parent) where T : Component {
		return Obj (name, parent).AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent, string words = "") {
		Text text = Add<Text> (name, parent);
		text.text = words;
		return text;
	}

	static Text[] Labels (string name, int count, GameObject parent) {
		Text[] texts = new Text [count];
		for (int i = 0; i < count; i++) {
			// Names are numbered from 0, as in Task0, Task1 and Task2.
			texts [i] = Label (name + i, parent);
		}
		return texts;
	}

	static Image[] Images (string name, int count, GameObject parent) {
		Image[] images = new Image [count];
		for (int i = 0; i < count; i++) {
			images [i] = Add<Image> (name + i, parent);
		}
		return images;
	}

	static Button Btn (string name, GameObject parent, Action click) {
		Button button = Add<Button> (name, parent);
		button.onClick = click;
		return button;
	}

	// A button whose click hands the handler an event naming the button, as an event trigger does.
	static Button Selecting (string name, GameObject parent, Action<BaseEventData> handler) {
		Button button = Add<Button> (name, parent);
		// The lambda captures the new button, so the event always names this button even when
		// several buttons share one handler.
		button.onClick = () => handler (new BaseEventData { selectedObject = button.gameObject });
		return button;
	}
}
