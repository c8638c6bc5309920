// The start: does the Unity engine's part on the stand-in. It builds the game's two scenes in code,
// runs frames of 1/60 s and feeds taps, touches and keys from the commands typed on standard input.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Reads commands until end of input or until a script quits the application. A failing command
	/// prints only its message, and the loop goes on.
	/// </summary>
	public static void Main ()
	{
		Begin ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				// A script's exception thrown through MethodInfo.Invoke arrives wrapped in a
				// TargetInvocationException, so the inner message is printed instead.
				Console.WriteLine ((e.InnerException ?? e).Message);
			}
		}
	}

	// Registers the scenes and loads MainMenu at the end of the first frame.
	public static void Begin ()
	{
		// Clearing first lets Begin run again without duplicate scenes. The order of the Adds sets
		// the indices that loadedLevel reads: MainMenu is 0 and Test is 1.
		Engine.scenes.Clear ();
		Engine.scenes.Add (("MainMenu", MainMenu));
		Engine.scenes.Add (("Test", Test));
		Application.LoadLevel ("MainMenu");
		Frame ();
	}

	public static void Run (string line)
	{
		// Runs of spaces are dropped, so "wait   2" works. A blank line gives no words and falls
		// to the empty case.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w [0]) {
		case "":
			break;
		case "call":
			Call (w [1].Split ('.'), w.Length > 2 ? w [2] : null);
			break;
		case "wait":
			// Turns seconds into frames at 60 a second: "wait 0.5" runs 30 frames, and "wait
			// 0.005" rounds 0.3 to none. It stops early once a script quits.
			for (int i = (int)Math.Round (float.Parse (w [1]) * 60); i > 0 && !Application.quit; i--) {
				Frame ();
			}
			break;
		case "touch":
			// Replaces any touch with this single one. It stays across frames until a frame ends
			// with it in phase Ended.
			Input.touches = new [] { new Touch { position = new Vector2 (float.Parse (w [1]), float.Parse (w [2])), phase = Enum.Parse<TouchPhase> (w [3]) } };
			break;
		case "hold":
			Input.buttons.Add (w [1]);
			break;
		case "release":
			Input.buttons.Remove (w [1]);
			break;
		case "key":
			// The key is seen by exactly one frame, because Frame clears it afterwards.
			Input.keys.Add (Enum.Parse<KeyCode> (w [1]));
			Frame ();
			break;
		case "move":
			Find (w [1]).transform.position = new Vector3 (float.Parse (w [2]), float.Parse (w [3]), float.Parse (w [4]));
			break;
		case "pref":
			PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
			break;
		case "prefs":
			Console.WriteLine (Text (PlayerPrefs.saved));
			break;
		case "show":
			if (w.Length > 1) {
				Show (Find (w [1]));
			} else {
				// Lists only objects whose own active flag is set, whatever their parents are.
				Console.WriteLine ("scene " + Engine.scenes [Application.loadedLevel].name + ", timeScale " + Time.timeScale + ", on: " + string.Join (" ", Engine.objects.Where (o => o.activeSelf).Select (o => o.name)));
			}
			break;
		default:
			throw new ArgumentException ("no command " + w [0]);
		}
	}

	// One frame; a key and an ending touch last only that frame.
	static void Frame ()
	{
		Engine.Frame (1f / 60);
		Input.keys.Clear ();
		// A touch in any other phase is kept, so "touch x y Began" goes on being pressed until an
		// Ended touch replaces it.
		if (Input.touches.Any (t => t.phase == TouchPhase.Ended)) {
			Input.touches = new Touch[0];
		}
	}

	// What a tap on the UI button wired to Script.Method does: the call, in a frame.
	static void Call (string[] name, string argument)
	{
		// Searches every object, including inactive ones, and takes the first component whose
		// class name matches. Middle parts of the name are ignored: "A.B.C" calls C on script A.
		MonoBehaviour script = Engine.objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().FirstOrDefault (c => c.GetType ().Name == name [0]);
		// GetMethod by name alone finds only public methods.
		MethodInfo method = script == null ? null : script.GetType ().GetMethod (name [name.Length - 1]);
		if (method == null) {
			throw new ArgumentException ("no script or method " + string.Join (".", name));
		}
		// The argument text is converted to the first parameter's type; for example, "call S.M 3"
		// passes the int 3 when M takes an int. With no argument, the method is called with no
		// parameters.
		method.Invoke (script, argument == null ? null : new [] { Convert.ChangeType (argument, method.GetParameters () [0].ParameterType) });
		Frame ();
	}

	public static GameObject Find (string name)
	{
		return Engine.objects.FirstOrDefault (o => o.name == name) ?? throw new ArgumentException ("no object " + name);
	}

	static void Show (GameObject o)
	{
		Console.WriteLine (o.name + (o.activeSelf ? " on" : " off") + ", tag " + o.tag);
		foreach (Component c in o.components) {
			// Only public fields declared on the component's own class are shown, static ones
			// included. Inherited fields are left out.
			FieldInfo[] fields = c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			Console.WriteLine ("  " + c.GetType ().Name + ":" + string.Concat (fields.Select (f => " " + f.Name + "=" + Text (f.GetValue (c)))));
		}
	}

	static string Text (object value)
	{
		// Engine objects print as their names, so a reference to another object does not expand
		// into it.
		if (value is UnityEngine.Object) {
			return ((UnityEngine.Object)value).name;
		}
		// Strings are excluded because they are enumerable too and would otherwise print char by
		// char.
		if (value is IEnumerable && !(value is string)) {
			return "[" + string.Join (", ", ((IEnumerable)value).Cast<object> ().Select (Text)) + "]";
		}
		return value == null ? "null" : value.ToString ();
	}

	// An object of the scene, on unless it starts off, at x, z.
	static GameObject Obj (string name, bool on = true, float x = 0, float z = 0, string tag = "Untagged")
	{
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.transform.position = new Vector3 (x, 0, z);
		// The tag and position are set before the active state.
		o.SetActive (on);
		return o;
	}

	// An object with a box collider.
	static GameObject Body (string name, float x, float z, string tag = "Untagged")
	{
		GameObject o = Obj (name, true, x, z, tag);
		o.AddComponent<Collider> ();
		return o;
	}

	// Wires each named field of the script to the scene's object of that name, made where there is
	// none yet (off where the name ends in "-"), with the component that the field takes.
	static void Wire (MonoBehaviour script, string names)
	{
		foreach (string n in names.Split (' ')) {
			string name = n.TrimEnd ('-');
			FieldInfo field = script.GetType ().GetField (name);
			// An existing object of that name is reused as it is, so the first Wire or Obj to make
			// a name decides whether it starts on or off.
			GameObject o = Engine.objects.FirstOrDefault (x => x.name == name) ?? Obj (name, n == name);
			// A GameObject field takes the object itself. Any other field type takes a new
			// component of that type, added to the object through the generic AddComponent.
			field.SetValue (script, field.FieldType == typeof (GameObject) ? o : typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (field.FieldType).Invoke (o, null));
		}
	}

	static void MainMenu ()
	{
		Obj ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
		MainMenuScript menu = Obj ("Menu").AddComponent<MainMenuScript> ();
		Wire (menu, "QuitPanel- SoundON_Btn SoundOFF_Btn MusicON_Btn MusicOFF_Btn DollarsText1 DollarsText2 Sound Music Selection_Panel_1- Selection_Panel_2- LoadingScreen-");
		// Works only because Wire has just made Music.
		menu.Music.AddComponent<AudioSource> ();
		for (int i = 1; i <= 10; i++) {
			Wire (menu, "Mark" + i);
			((Button)menu.GetType ().GetField ("Mark" + i).GetValue (menu)).interactable = i == 1;
		}
		// Nine plain objects, "Locks[0]" to "Locks[8]", all on.
		menu.Locks = Enumerable.Range (0, 9).Select (i => Obj ("Locks[" + i + "]")).ToArray ();
	}

	// The car drives along +z from x 0; the things it can hit stand at z 20, one lane each.
	static void Test ()
	{
		Obj ("GoogleAnalytics").AddComponent<GoogleAnalytics> ();
		GameObject car = Body ("Car", 0, 0, "Car Collider");
		// A 2 by 1 by 4 box that is longer along z, the driving direction.
		car.GetComponent<Collider> ().size = new Vector3 (2, 1, 4);
		car.SetActive (false);
		jCar jcar = car.AddComponent<jCar> ();
		GameControlScript control = Obj ("GameControl").AddComponent<GameControlScript> ();
		Wire (control, "MissionPanel Review_Panel- PausePanel-");
		for (int i = 1; i <= 10; i++) {
			Wire (control, "Acc" + i + "-");
			// All ten VehicleN fields point at the same single car.
			control.GetType ().GetField ("Vehicle" + i).SetValue (control, car);
		}
		GameOverScript over = car.AddComponent<GameOverScript> ();
		Wire (over, "InGame_panel GameOver_panel- Dec_Text-");
		over.Vehicle = car;
		// PassedPanel is made off here, before the LevelPassed Wire reuses it. Made by that Wire
		// first, it would start on, since its name has no "-".
		car.AddComponent<ChoorHitScript> ().LevelPassed = Obj ("PassedPanel", false);
		GasScript gas = Obj ("GasPedal").AddComponent<GasScript> ();
		Wire (gas, "gasPedal");
		gas.gasPedal.pixelInset = new Rect (0, 0, 100, 100);
		gas.car = jcar;
		Obj ("Brake").AddComponent<BrakeScript> ().car = jcar;
		D_R_Script driveReverse = Obj ("D_R").AddComponent<D_R_Script> ();
		Wire (driveReverse, "D_R_image");
		driveReverse.car = jcar;

		// The pistol shoots along -z from RaycastObj: at the first enemy; moved along x, at the others and the Cube.
		FPS_Script fps = Body ("Player", 60, 4, "Player").AddComponent<FPS_Script> ();
		Wire (fps, "PistolMesh MuzzleFlash- MuzzleLight ShellEjectPos BulletShell BullectEffect BloodEffect RaycastObj");
		fps.PistolMesh.AddComponent<Animation> ();
		fps.PistolMesh.AddComponent<AudioSource> ();
		fps.MuzzleLight.AddComponent<Light> ();
		fps.RaycastObj.transform.position = new Vector3 (100, 0, 0);
		fps.BulletsInMag = 5;
		fps.fireSnd = new AudioClip { name = "fire" };
		fps.reloadSnd = new AudioClip { name = "reload" };
		for (int i = 0; i < 3; i++) {
			GameObject enemy = Body ("Enemy", 100 + 4 * i, -20);
			enemy.AddComponent<EnemyScript> ();
			enemy.AddComponent<Animator> ();
		}
		Body ("Cube", 112, -20);
		// Review_Panel already exists, off, from the GameControl Wire.
		Wire (Obj ("LevelPassed").AddComponent<LevelPassedScript> (), "PassedPanel Review_Panel Cash_Text Pat_Text");
		TimerScript timer = Obj ("Timer").AddComponent<TimerScript> ();
		Wire (timer, "Timer_Text InGame_panel GameOver_panel");
		timer.StartTime = 120;

		GameObject thief = Body ("Thief", -20, 20, "Choor");
		thief.GetComponent<Collider> ().isTrigger = true;
		thief.AddComponent<Animator> ();
		// Find throws unless GameOver_panel was already made, which here is by the GameOverScript
		// Wire.
		thief.AddComponent<ChoorNekalGyaScript> ().GameOverPanel = Find ("GameOver_panel");
		GameObject dead = Body ("DeadPerson", 40, 20);
		dead.SetActive (false);
		dead.AddComponent<Animator> ();
		dead.AddComponent<AudioSource> ();
		Wire (dead.AddComponent<DeadPerson> (), "Blood");
		// Blood starts at zero scale.
		Find ("Blood").transform.localScale = new Vector3 (0, 0, 0);
		// WalkingMan walks at speed 2 from x 60 and holds the hidden DeadPerson object.
		HumanMovement man = Body ("WalkingMan", 60, 0).AddComponent<HumanMovement> ();
		man.MovingSpeed = 2;
		man.DeadPerson = dead;
		GameObject civilian = Obj ("Civilian", true, 80, 0);
		civilian.AddComponent<Animator> ();
		// The Civilian starts at x 80, z 0, with Point1 10 units ahead along z.
		civilian.AddComponent<CivilianMovement> ().Point1 = Obj ("Point1", true, 80, 10);
		GameObject idle = Body ("IdleMan", 30, 20);
		idle.AddComponent<IdleManScript> ();
		idle.AddComponent<Animator> ();
		idle.AddComponent<AudioSource> ();
		Body ("Water", 10, 20, "Water");
		Body ("Patient", 20, 20, "Patient");
		// The Obstacle stands at x 0, straight in the car's path. The other things in this row sit
		// at x -20, 10, 20, 30 and 40.
		Body ("Obstacle", 0, 20);
	}
}
