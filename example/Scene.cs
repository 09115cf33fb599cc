/*
 * Drives the game from the console: Main loads a level, then reads one command per line, runs it
 * and prints a report of what the player would see. Load sets the screen size and gives Build to
 * Application as the level builder, so every level load through Application rebuilds the same
 * objects from scratch. Command turns a line into an injected click, a set car velocity or a sent
 * collision, then advances frames. Show reads the objects back by name with GameObject.Find, so
 * the names given in Build must match those used in Command, Show and the tests.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the level's objects in code, as its scene would, runs the frames
/// and takes the player's commands on standard input.
/// </summary>
public static class Scene {

	/// <summary>
	/// Build names the bar cubes Cube_NAME and the value texts Text_NAMEvalue from these, and Show
	/// prints both rows in this order, so renaming an entry changes the names that Show and the
	/// tests look up.
	/// </summary>
	static string[] ratings = { "TopSpeed", "Acceleration", "Handling", "STRENGTH", "WEIGHT", "NITRO" };

	// Every level has the same objects.
	public static void Build(int level){

		// Application clears every object before calling this, so each load starts from an empty
		// list and must create everything the scripts look up.
		var controller = new GameObject("GameController");
		var game = controller.AddComponent<GameController>();
		game.Car = new GameObject("Car");
		game.Car.AddComponent<Rigidbody>();
		game.carscript = game.Car.AddComponent<CarController>();
		game.Car.AddComponent<ObjectResetter>();
		// The collision script gets the car's own MotorGUI, and because both sit on the car, a
		// SendMessage to the car from Command reaches them.
		game.Car.AddComponent<CollisionDetect>().meterscript = game.Car.AddComponent<MotorGUI>();
		// A "crash V Wall" command finds this object by its name.
		new GameObject("Wall").tag = "Wall";
		game.CarControls = new GameObject("CarControls");
		game.gamecontroller2 = new GameObject("GameController2");
		// The three AI cars share one name, so GameObject.Find and a crash command naming them
		// always get the first one still active.
		game.AIcar1 = new GameObject("AI Waypoint-Based Car");
		game.AIcar2 = new GameObject("AI Waypoint-Based Car");
		game.AIcar3 = new GameObject("AI Waypoint-Based Car");
		game.path1 = new GameObject("Path1");
		game.path2 = new GameObject("Path2");
		game.path3 = new GameObject("Path3");
		game.BGtexture = new Texture2D { name = "Title background" };
		game.darkTex = new Texture2D { name = "Dark background" };
		game.Buttonclicksound = new AudioClip { name = "click" };
		game.CrashSound = new AudioClip { name = "crash" };
		game.plybtnstyle = new GUIStyle { name = "Play" };
		game.MoreGamebtnstyle = new GUIStyle { name = "More games" };
		game.SoundBtnstyle = new GUIStyle { name = "Sound on" };
		game.SoundBtnstyle2 = new GUIStyle { name = "Sound off" };
		game.homebutton = new GUIStyle { name = "Home" };
		game.playagainbutton = new GUIStyle { name = "Play again" };
		game.freegames = new GUIStyle { name = "Free games" };
		game.x1 = 200;
		game.y1 = 1500;

		var accelerator = new GameObject("CarAccelerator");
		// Show prints the insets and the text settings as the scripts leave them, so the tests see
		// what ResizeGUITex makes of these values.
		accelerator.AddComponent<GUITexture>().pixelInset = new Rect(900, 20, 100, 100);
		accelerator.AddComponent<ResizeGUITex>();
		var brake = new GameObject("CarBrake");
		brake.AddComponent<GUITexture>().pixelInset = new Rect(100, 20, 100, 100);
		var label = brake.AddComponent<GUIText>();
		label.pixelOffset = new Vector2(10, 10);
		label.fontSize = 20;
		brake.AddComponent<ResizeGUITex>();

		// The car-selection display: arrows 100 pixels wide at the top corners, seen by the second camera.
		var second = new GameObject("Second Camera").AddComponent<Camera>();
		foreach (var arrow in new[] { "left", "right" }) {
			var o = new GameObject(arrow);
			o.AddComponent<Collider>();
			// With the camera at the origin, a click at (924, 68) from the top of a 768-high
			// screen becomes a ray at (924, 700, 0), which lies within 50 of this arrow's centre
			// and 10 in front of it, so the raycast hits the right arrow.
			o.transform.position = new Vector3(arrow == "left" ? 100 : 924, 700, 10);
			o.transform.localScale = new Vector3(100, 100, 1);
		}
		foreach (var rating in ratings) {
			new GameObject("Cube_" + rating).AddComponent<CarParameters>().second = second;
			var text = new GameObject("Text_" + rating + "value");
			text.AddComponent<TextMesh>();
			var parameters = text.AddComponent<CarParameters>();
			parameters.obj = 1;
			parameters.second = second;
		}
	}

	public static void Load(int width, int height, int level){

		// The size must be set before loading, because the level's scripts read Screen while they
		// start.
		Screen.width = width;
		Screen.height = height;
		Application.builder = Build;
		// No frame is running here, so the load happens at once: Build has run and Awake has been
		// sent when this returns, while Start waits for the first frame.
		Application.LoadLevel(level);
	}

	static float Number(string s){

		// The invariant culture makes "0.02" parse the same on every machine; bad text raises
		// FormatException, which Main reports as an unknown command.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// Runs one command and its frames; false when the command is not known.
	public static bool Command(string line){

		// Splitting into at most three parts keeps spaces in a crash target, e.g. "crash 9 AI
		// Waypoint-Based Car" gives "crash", "9" and "AI Waypoint-Based Car"; missing words raise
		// IndexOutOfRangeException in the cases below.
		var words = line.Trim().Split(' ', 3);
		// Find skips inactive objects, so on the title, where the car is inactive, speed and crash
		// do nothing but the frame still runs.
		var car = GameObject.Find("Car");
		int frames = 1;
		switch (words[0]) {
		case "click":
			// The click counts only in the next frame, which is the one frame run below.
			Input.Click(Number(words[1]), Number(words[2]));
			break;
		case "speed":
			if (car)
				car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, Number(words[1]));
			break;
		case "crash":
			var other = GameObject.Find(words[2]);
			if (car && other)
				car.SendMessage("OnCollisionEnter", new Collision { gameObject = other, relativeVelocity = new Vector3(0, 0, Number(words[1])) });
			break;
		case "wait":
			// Frames run at 60 a second: 0.02 s gives round(1.2) = 1 frame, 0.2 s gives 12 and 59
			// s gives 3540; "wait 0" runs no frame.
			frames = (int)Math.Round(Number(words[1]) * 60);
			break;
		default:
			return false;
		}
		// Only the last frame's result is kept, so only a load after the final frame gets the
		// extra frame below.
		bool loaded = false;
		for (int i = 0; i < frames; i++)
			loaded = Application.Frame();
		// A level that the last frame loaded is seen from its first frame on.
		if (loaded)
			Application.Frame();
		return true;
	}

	static string OnOff(bool on){

		return on ? "on" : "off";
	}

	// What the player sees.
	public static string Show(){

		// GameController, the rating objects and both control objects must be active, since Find
		// does not return inactive objects.
		var game = GameObject.Find("GameController").GetComponent<GameController>();
		// GUI.drawn holds only what the last frame drew.
		var text = "GameState: " + game.GameState + " | sound: " + OnOff(game.sound) + " | lvl1music: " + OnOff(AdsControl.Instance.lvl1music.isPlaying)
			+ " | HighScore: " + PlayerPrefs.GetInt("HighScore") + "\ndrew: " + string.Join("; ", GUI.drawn)
			+ "\ncar " + CarParameters.carName + ":";
		foreach (var rating in ratings)
			text += " " + GameObject.Find("Cube_" + rating).transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture);
		foreach (var rating in ratings)
			text += " " + GameObject.Find("Text_" + rating + "value").GetComponent<TextMesh>().text;
		var brake = GameObject.Find("CarBrake");
		// CarControls is read through the field, because Find would not return it while it is
		// hidden.
		return text + "\ncontrols: " + (game.CarControls.activeSelf ? "shown" : "hidden") + ", CarAccelerator " + GameObject.Find("CarAccelerator").GetComponent<GUITexture>().pixelInset
			+ ", CarBrake " + brake.GetComponent<GUITexture>().pixelInset + " text " + brake.GetComponent<GUIText>().pixelOffset + " font " + brake.GetComponent<GUIText>().fontSize;
	}

	// Arguments: [WIDTH HEIGHT [LEVEL]], by default 1024 768 0.
	static void Main(string[] args){

		// Width and height are read only as a pair, so a single argument such as "800" leaves the
		// defaults of 1024 768 0.
		Load(args.Length > 1 ? int.Parse(args[0]) : 1024, args.Length > 1 ? int.Parse(args[1]) : 768, args.Length > 2 ? int.Parse(args[2]) : 0);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Blank lines get no reply at all.
			if (line.Trim() == "")
				continue;
			bool known;
			try {
				known = Command(line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				known = false;
			}
			Console.WriteLine(known ? Show() : "commands: click X Y, speed V, crash V NAME, wait S");
		}
	}
}
