// Starts the game the way the Unity player would: builds the seven scenes of the build settings
// with the game's own scripts wired as in the Inspector, loads the main menu and turns typed
// commands into frames, taps, key presses and UI-button messages.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using SelteMex;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Build indices 2 to 6 in this order: name i goes to index i + 2, so "Level3" is index 4, and
	/// the selection screen gets one button per name.
	/// </summary>
	static readonly string[] levelNames = { "Level1", "Level2", "Level3", "Level4", "Level5" };

	/// <summary>
	/// The first argument is the platform (Android when none).
	/// </summary>
	public static void Main(string[] args)
	{
		// The name must match a RuntimePlatform member exactly, such as IPhonePlayer; any other
		// text makes Enum.Parse throw here, outside Run's handler, before any scene is built.
		Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.Android;
		Run(Console.In);
	}

	/// <summary>
	/// Loads scene 0, then runs one command a line until the input ends or the game quits.
	/// </summary>
	public static void Run(TextReader input)
	{
		// Every scene must be registered before the first Load, which looks its builder up by
		// index; builders run only on Load, so each load starts from freshly built objects.
		Host.AddScene(0, "MainMenu", MainMenuScene);
		Host.AddScene(1, "LevelSelection", LevelSelectionScene);
		for (int i = 0; i < levelNames.Length; i++) Host.AddScene(i + 2, levelNames[i], LevelScene);
		Host.Load(0);
		string line;
		// Host.quit is tested before reading, so once the game calls Application.Quit the rest of
		// the input is never read: after "click yes", a following "click play" never runs.
		while (!Host.quit && (line = input.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				Command(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// Reached for malformed input: "wait soon" fails float parsing, "key Space" names
				// no KeyCode, and "click" with no name reads past the array; "move car 1 x" fails
				// on its third number before the position is set.
				Console.WriteLine("usage: click NAME | key Escape | send NAME METHOD [ARG] | move NAME X Y Z | wait SECONDS | show NAME");
			}
		}
	}

	static void Command(string[] words)
	{
		if (words.Length == 0) return;
		if (words[0] == "key") { Host.Frame(Enum.Parse<KeyCode>(words[1])); return; }
		if (words[0] == "wait")
		{
			// Each second becomes 60 frames, rounded: 2.5 gives 150 frames and 0.2 gives 12, while
			// anything under half a frame, or negative, runs none.
			for (int frames = (int)Math.Round(Number(words[1]) * 60); frames > 0; frames--) Host.Frame();
			return;
		}
		// Checked before words[1] is read, so a one-word unknown command like "fly" is reported as
		// unknown instead of falling into the usage message.
		if (Array.IndexOf(new[] { "click", "send", "move", "show" }, words[0]) < 0)
		{
			Console.WriteLine("unknown command: " + string.Join(" ", words));
			return;
		}
		// Host.Find also returns inactive objects, unlike GameObject.Find, so "show dialogexit"
		// works while the dialog is hidden; with two objects of one name the first created wins.
		GameObject target = Host.Find(words[1]);
		if (target == null) Console.WriteLine("no object named " + words[1]);
		else if (words[0] == "click")
		{
			// The main camera maps screen x and y straight onto world x and y, so the ray lands on
			// the target's centre; it counts only if the target is active with an enabled collider
			// and nothing nearer covers that point.
			Input.mousePosition = target.transform.position;
			Host.Frame(KeyCode.None, true);
		}
		else if (words[0] == "send")
		{
			// "true" and "false" go through as bools and anything else must parse as a float, so
			// "Dia_Paused true" passes true; Host.Call then converts the value to the handler's
			// parameter type.
			if (words.Length > 3) target.SendMessage(words[2], words[3] == "true" || words[3] == "false" ? (object)bool.Parse(words[3]) : Number(words[3]));
			else target.SendMessage(words[2]);
			// SendMessage runs outside a frame, so no Update follows, but EndFrame still loads any
			// scene the handler asked for, which makes "send GameDialogs Btn_Next" switch levels
			// at once.
			Host.EndFrame();
		}
		else if (words[0] == "move") target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
		else Console.WriteLine(Describe(target));
	}

	/// <summary>
	/// Invariant culture keeps "2.5" meaning two and a half on machines whose culture uses a
	/// decimal comma.
	/// </summary>
	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// One line: active or not, position, scale, and what the components hold.
	/// </summary>
	static string Describe(GameObject target)
	{
		string line = target.name + (target.activeInHierarchy ? " active" : " inactive") + " position " + target.transform.position + " scale " + target.transform.localScale;
		foreach (Component component in target.GetComponents<Component>())
		{
			if (component is Transform) continue;
			line += "; " + component.GetType().Name;
			// Behaviour, Collider and SpriteRenderer declare a public enabled field that GetField
			// finds, so they get on or off; Rigidbody and TextMesh have none and get no flag.
			FieldInfo enabled = component.GetType().GetField("enabled");
			if (enabled != null) line += (bool)enabled.GetValue(component) ? " on" : " off";
			if (component is TextMesh) line += " \"" + ((TextMesh)component).text + "\"";
			Rigidbody body = component as Rigidbody;
			if (body != null) line += " useGravity " + body.useGravity + " isKinematic " + body.isKinematic + " velocity " + body.velocity;
		}
		return line;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to it: yes at (-1, 0) under
	/// dialogexit at (0, 3) sits at (-1, 3). An inactive object hides its children from
	/// activeInHierarchy.
	/// </summary>
	static GameObject Place(string name, float x, float y, bool active = true, GameObject parent = null)
	{
		GameObject created = new GameObject(name);
		created.transform.parent = parent == null ? null : parent.transform;
		created.transform.localPosition = new Vector3(x, y, 0);
		created.SetActive(active);
		return created;
	}

	/// <summary>
	/// The BoxCollider is what a click's raycast hits; at the default unit scale the hit box is 1
	/// by 1 around the position, so buttons 2 apart never overlap.
	/// </summary>
	static GameObject Button(string name, float x, float y, GameObject parent = null)
	{
		GameObject button = Place(name, x, y, true, parent);
		button.AddComponent<BoxCollider>();
		return button;
	}

	/// <summary>
	/// A script on its own object, with the AudioSource beside it that it plays its sounds on.
	/// </summary>
	static T Script<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject holder = Place(name, 0, -10);
		holder.AddComponent<AudioSource>();
		return holder.AddComponent<T>();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static TextMesh Text(string name, float y)
	{
		return Place(name, 0, y).AddComponent<TextMesh>();
	}

	static void MainCamera()
	{
		// Rays start at the camera's z of -10 while placed objects sit at z 0, so each lies 10 in
		// front of the ray; the MainCamera tag is how Camera.main finds it.
		GameObject camera = Place("Main Camera", 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
	}

	static void MainMenuScene()
	{
		MainCamera();
		MainMenu menu = Script<MainMenu>("MainMenu");
		menu.bsound = Clip("button");
		menu.play = Button("play", 0, 0);
		menu.moreapps = Button("moreapps", 2, 0);
		menu.fb = Button("feedback", 4, 0);
		menu.exit = Button("exit", 6, 0);
		menu.mini = Place("mini", 8, 0);
		menu.mini.AddComponent<MiniADdIcon_script>();
		menu.dialogexit = Place("dialogexit", 0, 3, false);
		menu.yes = Button("yes", -1, 0, menu.dialogexit);
		menu.no = Button("no", 1, 0, menu.dialogexit);
		Button("Add1", 0, -3);
		Button("Add2", 2, -3);
	}

	static void LevelSelectionScene()
	{
		MainCamera();
		LevelSelection selection = Script<LevelSelection>("LevelSelection");
		selection.bsound = Clip("button");
		selection.backBtn = Button("backbtn", -2, 0);
		selection.loading = Place("loading", 0, 6, false);
		selection.levels = new GameObject[levelNames.Length];
		for (int i = 0; i < levelNames.Length; i++)
		{
			selection.levels[i] = Button(levelNames[i], i * 2, 0);
			// A button with no enabled collider is skipped by the raycast; the tests expect the
			// collider on and the SpriteRenderer off only for opened levels.
			selection.levels[i].GetComponent<BoxCollider>().enabled = false;
			selection.levels[i].AddComponent<SpriteRenderer>();
		}
		selection.Add1 = Button("Add1", 0, -3);
		selection.Add2 = Button("Add2", 2, -3);
		selection.Add3 = Button("Add3", 4, -3);
		selection.Add4 = Button("Add4", 6, -3);
	}

	static void LevelScene()
	{
		MainCamera();
		GameDialogs dialogs = Script<GameDialogs>("GameDialogs");
		dialogs.audio = dialogs.GetComponent<AudioSource>();
		dialogs.bsound = Clip("button");
		dialogs.lvlComplete = Clip("levelcomplete");
		dialogs.lvlfail = Clip("levelfail");
		dialogs.rateusdialog = Place("rateusdialog", 0, 0, false);
		dialogs.carcon = Place("carcon", 0, 0);
		dialogs.success = Place("success", 0, 0, false);
		dialogs.failed = Place("failed", 0, 0, false);
		dialogs.timesup = Place("timesup", 0, 0, false);
		dialogs.gameover = Place("gameover", 0, 0, false);
		dialogs.paused = Place("paused", 0, 0, false);
		dialogs.allBG = Place("allBG", 0, 0, false);
		dialogs.canvus = Place("canvus", 0, 0);
		dialogs.timebg = Place("timebg", 0, 0);
		dialogs.btn_Paused = Place("btn_Paused", 0, 0);
		dialogs.jstick = Place("jstick", 0, 0);
		dialogs.money = Text("money", 1);
		dialogs.finalTime = Text("finalTime", 2);
		Script<startmission>("startmission");

		GameObject car = Place("car", 0, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>();
		car.AddComponent<CapsuleCollider>().enabled = false;
		car.AddComponent<VehicleControl>();
		car.AddComponent<VehicleDamage>();
		car.AddComponent<BoatController>().enabled = false;
		car.AddComponent<maxi>().enabled = false;
		car.AddComponent<RotateArrow>();
		car.AddComponent<Controlshorizontal>().enabled = false;
		car.AddComponent<Controlsvertical>().enabled = false;
		car.AddComponent<Controlljoystick>().enabled = false;
		pcar1 modes = car.AddComponent<pcar1>();
		modes.car = car;
		modes.controlls = Place("controlls", 0, 0);
		modes.carcontrols = Place("carcontrols", 0, 0);
		modes.boatcontrolls = Place("boatcontrolls", 0, 0, false);
		modes.joystick = Place("joystick", 0, 0, false);
		modes.particles = Place("particles", 0, 0, false);
		modes.baottext = Place("baottext", 0, 0, false);
		modes.boattext2 = Place("boattext2", 0, 0, false);
		modes.wing = Place("wing", 0, 0, true, car);
		modes.wing.transform.localScale = new Vector3(0, 1, 1);
		modes.wing2 = Place("wing2", 0, 0, false, car);

		Rocketbombing rocket = Script<Rocketbombing>("rocket");
		rocket.player = rocket.GetComponent<AudioSource>();
		rocket.rocketsound = Clip("rocket");
		rocket.bullet = Place("bullet", 0, -20).AddComponent<Rigidbody>();
		// A child at (0, 1) of the car, so it follows the car: with the car moved to (3, 4, 0) it
		// sits at (3, 5, 0).
		rocket.muzzlePoint = Place("muzzle", 0, 1, true, car).transform;
		// Turns forward from (0, 0, 1) to (1, 0, 0), so a shot along the muzzle's forward travels
		// along +x, as the rocket test's velocity (10, 0, 0) expects.
		rocket.muzzlePoint.rotation = Quaternion.Euler(0, 90, 0);
		Place("race", 0, 0).AddComponent<race>().car = car;
	}
}
