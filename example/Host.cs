// The start: does the engine's part for the game's scripts. It builds the objects that each level
// holds, sets the fields that a level sets, takes the player's input a line at a time from standard
// input and plays frames of 1/60 s.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Drives the Engine of the UnityEngine namespace from outside. Start registers Build as the level
/// builder and runs the first two frames. Run then turns each input line into Input state and runs
/// one or more Engine.Frame calls. Show prints the active objects.
/// </summary>
public static class Host {
	/// <summary>
	/// One frame step. A "wait" runs Math.Round(seconds / frame) frames, so "wait 1" runs 60 frames
	/// and "wait 0.1" runs 6.
	/// </summary>
	public const float frame = 1 / 60f;
	/// <summary>
	/// Set once in Start. Add copies it into every component with a public field named saves.
	/// </summary>
	public static Save_score saves;

	/// <summary>
	/// Stops when ReadLine returns null at the end of input. Each line is run in full, with its
	/// frames, before the next line is read.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	// As in the game, "saves" comes from an earlier level: it starts, its save loaded, in the frame
	// before the level select screen is built, and that screen starts in the next.
	public static void Start() {
		// Must be set before the first Frame: LoadLevel only records the name, and the frame that
		// ends with a pending level calls BuildLevel.
		Engine.BuildLevel = Build;
		GameObject saves_obj = new GameObject("saves");
		// The AudioSource is added before Save_score. AddComponent calls Awake at once, so the
		// AudioSource already sits on the object when that Awake runs.
		saves_obj.AddComponent<AudioSource>();
		saves = saves_obj.AddComponent<Save_score>();
		Application.LoadLevel("level_select");
		// The first frame starts Save_score and ends by building level_select. The second frame
		// starts the scripts that Build added.
		Engine.Frame(frame);
		Engine.Frame(frame);
	}

	/// <summary>
	/// Position is set before parenting. The engine's Transform keeps only one position, so a child
	/// keeps the coordinates given here.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent == null ? null : parent.transform;
		return g;
	}

	/// <summary>
	/// An inactive object, and every child of it, is skipped by GameObject.Find, FindObjectsOfType,
	/// Raycast and the Start and Update calls of Engine.Frame.
	/// </summary>
	static GameObject Off(GameObject g) {
		g.SetActive(false);
		return g;
	}

	// Every script's saves is the one Save_score kept across levels.
	static T Add<T>(GameObject g) where T : Component, new() {
		// AddComponent has already called Awake by the time saves is set. An Awake therefore sees
		// no saves, while Start, a frame later, does.
		T component = g.AddComponent<T>();
		// GetField with no binding flags finds only a public field. A type without one is left as
		// added.
		FieldInfo field = typeof(T).GetField("saves");
		if (field != null) field.SetValue(component, saves);
		return component;
	}

	static void Button(string name, float x, float y, GameObject parent = null) {
		// A box 100 by 80 centred on the button, so a click at the button's own position falls
		// inside it.
		Add<BoxCollider>(Make(name, x, y, 0, parent)).size = new Vector3(100, 80, 1);
	}

	static GameObject Label(string name, float x, float y) {
		GameObject g = Make(name, x, y);
		g.AddComponent<UILabel>();
		return g;
	}

	public static void Build(string level) {
		if (level == "level_select") {
			// Centred on the 1024 by 768 screen, 10 units in front of the objects at z 0.
			Add<Camera>(Make("UICamera", 512, 384, -10));
			Add<UISprite>(Make("loading_s", 512, 384));
			for (int i = 1; i <= 20; i++) {
				// Five columns of four rows. For example, i = 1 gives (212, 620), i = 6 gives
				// (212, 500) and i = 20 gives (812, 260).
				float x = 212 + (i - 1) % 5 * 150, y = 620 - (i - 1) / 5 * 120;
				// Level 1 gets no lock, so there are 19 locks.
				if (i > 1) Add<UISprite>(Make("lock" + i, x, y));
				Button("btn" + i, x, y);
			}
			string[] buttons = { "sound_btn", "menu_btn", "select_btn", "more_btn", "skip_btn" };
			for (int i = 0; i < buttons.Length; i++) {
				// Bottom row at x 112, 312, 512, 712 and 912.
				Button(buttons[i], 112 + i * 200, 80);
			}
			// Added last, so every object above already exists when its Awake is called.
			Add<Level_selection>(Make("level_selection", 0, 0));
		}
		if (level == "levels") {
			Lvl_gen gen = Add<Lvl_gen>(Make("parking_lot", 0, 0));
			for (int i = 1; i <= 29; i++) {
				// 29 slots under parking_lot. Slots 1 to 15 lie at z 0 with x from 0 to 56 in
				// steps of 4; slots 16 to 29 lie at z 12 with x from 0 to 52.
				Make("s" + i, (i - 1) % 15 * 4, 0, (i - 1) / 15 * 12, gen.gameObject);
			}
			// Inactive templates. Instantiate makes active copies named with "(Clone)" at the
			// requested position.
			gen.s_car1 = Off(Make("parked_car1", 0, 0));
			gen.s_car2 = Off(Make("parked_car2", 0, 0));
			gen.s_car3 = Off(Make("parked_car3", 0, 0));
			gen.s_car4 = Off(Make("parked_car4", 0, 0));
			gen.s_car5 = Off(Make("parked_car5", 0, 0));
			gen.p_car = Off(Make("player_car", 0, 0));
			gen.parking_spot = Off(Make("parking_spot", 0, 0));
			gen.Cam = Off(Make("Cam", 28, 20, -20));
			Add<Camera>(gen.Cam);

			// The plane starts first and hides the wheel and controls, which the mission then shows.
			GameObject waypoints = Make("waypoints", 0, 20, 0);
			for (int i = 1; i <= 4; i++) {
				// Waypoints straight ahead of the plane at z 40, 80, 120 and 160.
				Make("w" + i, 0, 20, 40 * i, waypoints);
			}
			Planeplayer plane = Add<Planeplayer>(Make("plane", 0, 20, 0));
			plane.waypoints = waypoints;
			plane.Speed = 10;

			Mission_script mission = Add<Mission_script>(Make("mission_screen", 0, 0));
			mission.UI = Make("UI", 512, 384);
			Button("mission", 512, 384, mission.UI);
			Add<Camera>(Make("missionCamera", 512, 384, -10));
			mission.controls = Make("controls", 900, 150);
			WheelRotation wheel = Add<WheelRotation>(Make("Wheely", 148, 178));
			wheel.maximumAngle = 180;
			wheel.wheelTexture = new Texture2D();
			mission.wheel = wheel.gameObject;

			// The value is copied once, at build time, so a later change to game_time does not
			// reach this counter.
			Add<against_clock>(Label("drift_counter", 900, 720)).timer = saves.game_time;
			Add<cars_num>(Label("highscore", 100, 720)).highscore_label = true;
			Add<cars_num>(Label("cars_parked", 250, 720));
			Add<Stars_counter>(Label("stars", 400, 720));
			change_lang title = Add<change_lang>(Label("title", 600, 720));
			title.en = "Park the car";
			title.es = "Aparca el coche";
			title.ge = "Parke das Auto";
			title.du = "Parkeer de auto";
			Add<Rotate_platform>(Make("platform", 30, 0, 30));

			Players_Script walker = Add<Players_Script>(Make("walker", 0, 0, -10));
			// The corners of a 10 by 10 square in x and z. The walker starts on p1.
			walker.w1 = Make("p1", 0, 0, -10).transform;
			walker.w2 = Make("p2", 10, 0, -10).transform;
			walker.w3 = Make("p3", 10, 0, -20).transform;
			walker.w4 = Make("p4", 0, 0, -20).transform;
		}
		if (level == "car_selection") {
			choose_car chooser = Add<choose_car>(Make("car_selection", 0, 0));
			chooser.car1 = Off(Make("car1", 0, 0));
			chooser.cam1 = Off(Make("cam1", 0, 5, -10));
			Add<Camera>(chooser.cam1);
		}
	}

	// One line of input: click NAME, touch began|moved|ended X Y, wait SECONDS or show.
	public static void Run(string line) {
		// Runs of spaces split as one. A blank line gives no words and ends in the "not
		// understood" branch.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y, seconds;
		NumberStyles number = NumberStyles.Float;
		CultureInfo inv = CultureInfo.InvariantCulture;
		// Finds only an active object. An unknown or inactive name leaves target null, and the
		// line falls through to "not understood".
		GameObject target = w.Length == 2 && w[0] == "click" ? GameObject.Find(w[1]) : null;
		if (target != null) {
			Vector3 p = target.transform.position;
			// The object's world x and y serve as the screen point, since the engine's camera maps
			// screen (x, y) to world (x, y).
			Input.mousePosition = new Vector3(p.x, p.y, 0);
			Input.mouseButtonDown = true;
			Engine.Frame(frame);
		} else if (w.Length == 4 && w[0] == "touch" && (w[1] == "began" || w[1] == "moved" || w[1] == "ended")
				&& float.TryParse(w[2], number, inv, out x) && float.TryParse(w[3], number, inv, out y)) {
			// Parsed case-insensitively, so "began" gives Began. Like the mouse button, the touch
			// lasts for the one frame run here.
			Input.touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, y), phase = Enum.Parse<TouchPhase>(w[1], true) } };
			Engine.Frame(frame);
		} else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], number, inv, out seconds)) {
			for (int i = 0; i < Math.Round(seconds / frame); i++) {
				Engine.Frame(frame);
			}
		} else if (line.Trim() == "show") {
			Show();
		} else {
			Console.WriteLine("not understood, skipped: " + line);
		}
	}

	/// <summary>
	/// Lists only active objects, with at most one extra item per object: label text, else sprite
	/// name, else wheel angle. Numbers use invariant culture, e.g. "  btn1 (212.0, 620.0, 0.0)
	/// sprite lock".
	/// </summary>
	static void Show() {
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (GameObject g in GameObject.FindObjectsOfType<GameObject>()) {
			Vector3 p = g.transform.position;
			UILabel label = g.GetComponent<UILabel>();
			UISprite sprite = g.GetComponent<UISprite>();
			WheelRotation wheel = g.GetComponent<WheelRotation>();
			string what = label != null ? " text \"" + label.text + "\"" : sprite != null ? " sprite " + sprite.spriteName
				: wheel != null ? " angle " + wheel.GetAngle().ToString("F1", CultureInfo.InvariantCulture) : "";
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:F1}, {2:F1}, {3:F1}){4}", g.name, p.x, p.y, p.z, what));
		}
	}
}
