// The engine's part of the game: builds its two scenes in code, runs the frame loop, and plays
// commands read from standard input, one a line, printing a status line after each.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main (string[] args)
	{
		// The flag is set before Register and the first LoadLevel, so the scene's scripts are
		// built and woken with it already in place.
		Application.isMobilePlatform = args.Contains ("mobile");
		// LoadLevel looks the name up in Engine.scenes, so both scenes must be registered before
		// the first load.
		Register ();
		Application.LoadLevel ("Menu");
		string line;
		// The loop ends at end of input, when ReadLine returns null; each line prints exactly one
		// result, even a command that fails.
		while ((line = System.Console.ReadLine ()) != null)
		{
			System.Console.WriteLine (Run (line));
		}
	}

	public static void Register ()
	{
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Game"] = Game;
	}

	/// <summary>
	/// click METHOD [ARG], hold KEYS SECONDS, wait SECONDS, touch NAME, inspect NAME.
	/// </summary>
	public static string Run (string line)
	{
		// Empty entries are dropped, so repeated spaces don't shift the arguments; a blank line
		// gives an empty array, and w[0] then throws into the catch below.
		var w = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "click":
					Click (w[1], w.Length > 2 ? w[2] : null);
					break;
				case "hold":
					// Keys come before seconds: "hold UpArrow,LeftArrow 1" parses each
					// comma-separated name with Enum.Parse, which throws on an unknown name, and
					// plays one second with both keys held.
					Play (w[2], w[1].Split (',').Select (System.Enum.Parse<KeyCode>).ToArray ());
					break;
				case "wait":
					Play (w[1]);
					break;
				case "touch":
					Touch (Named (w[1]));
					break;
				case "inspect":
					// Inspect ends with a newline, so the status follows on its own line.
					return Inspect (Named (w[1])) + Status ();
				default:
					throw new System.ArgumentException (w[0]);
			}
		}
		catch (System.Exception e) when (e is not TargetInvocationException)
		{
			// Bad verbs, missing words, unparsable numbers and unknown names all end here, but a
			// TargetInvocationException, which reflection throws when an invoked script method
			// fails, is left out of the filter and leaves Run.
			return "cannot run: " + line + "\n" + Status ();
		}
		return Status ();
	}

	static GameObject Named (string name)
	{
		// Unlike GameObject.Find, this matches inactive objects too; with duplicates, such as the
		// three "Spawn" objects, it takes the first in creation order, and it throws when none
		// matches.
		return Engine.objects.First (o => o.name == name);
	}

	/// <summary>
	/// A UI button: the public method of that name on the scene's script that has it.
	/// </summary>
	static void Click (string method, string text)
	{
		// The argument is typed by trying bool, then float: "true" gives true, "0.4" gives 0.4f,
		// and any other word stays a string; a missing argument stays null.
		object value = bool.TryParse (text, out var b) ? b : float.TryParse (text, out var f) ? f : text;
		// The target is the first object in scene order with a script that declares a public
		// method of that name; SendMessage then calls it on every component of that object.
		Engine.objects.First (o => o.GetComponents<MonoBehaviour> ().Any (s => s.GetType ().GetMethod (method) != null)).SendMessage (method, value);
	}

	static void Play (string seconds, params KeyCode[] keys)
	{
		// Clear runs after the frames, so no key held by one command carries over to the next.
		Input.held.UnionWith (keys);
		// Frames are a fixed 0.02 s, so the count is seconds / 0.02 rounded: "wait 1" gives 50
		// frames and "wait 0.02" gives one.
		for (int i = 0; i < System.Math.Round (float.Parse (seconds) / 0.02f); i++)
		{
			Engine.Frame (0.02f);
		}
		Input.held.Clear ();
	}

	/// <summary>
	/// A contact between the car and the object, as the physics reports it to both sides.
	/// </summary>
	static void Touch (GameObject other)
	{
		// Find ignores inactive objects, so without an active car the calls below throw and the
		// command reports "cannot run".
		var car = GameObject.Find ("Car_Player");
		// Both sides get the trigger first and then the collision; a side with no Collider
		// receives null.
		car.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
		other.SendMessage ("OnTriggerEnter", car.GetComponent<Collider> ());
		car.SendMessage ("OnCollisionEnter", new Collision { gameObject = other });
		other.SendMessage ("OnCollisionEnter", new Collision { gameObject = car });
	}

	static string Inspect (GameObject go)
	{
		var s = $"{go.name} active {go.activeSelf} at {go.transform.position}\n";
		foreach (var c in go.GetComponents<Component> ())
		{
			// Only public instance fields declared on the component's own class are listed; a
			// field holding a Component prints its object's name through Object.ToString.
			s += c.GetType ().Name + ":" + string.Concat (c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select (f => $" {f.Name}={f.GetValue (c)}")) + "\n";
		}
		return s;
	}

	public static string Status ()
	{
		var s = "scene " + Application.loadedLevelName;
		var car = GameObject.Find ("Car_Player");
		// In the menu there is no car, so only the scene name is reported.
		if (car == null)
		{
			return s;
		}
		var p = car.GetComponent<pPlayer> ();
		var lose = p.lose.GetComponent<pLoseBT> ();
		s += $" | time {GameObject.Find ("TimerB").GetComponent<Text> ().text} | {p.txtScore.text} | health {p.health} at {car.transform.position}"
			+ $" | fov {p.cam.GetComponent<Camera> ().fieldOfView:F1} pitch {p.cam.GetComponent<AudioSource> ().pitch:F2}"
			+ $" | police {GameObject.FindGameObjectsWithTag ("Police").Length} | stars {GameObject.Find ("Stars").GetComponent<pStars> ().star.Count (o => o.activeSelf)}"
			+ $" | gameover {p.gameover}";
		// The best and current times are appended only while the Lose panel is active.
		return p.lose.activeSelf ? s + $" | best {lose.txtBT.text} yours {lose.txtYT.text}" : s;
	}

	static GameObject Make (string name, float x = 0, float z = 0, bool active = true)
	{
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, 0, z);
		// An object made inactive here is skipped by LoadLevel's wake; SetActive(true) wakes it
		// later, because it is in the scene.
		go.SetActive (active);
		return go;
	}

	static void Menu ()
	{
		Make ("Play").AddComponent<LoadLevel1> ();
		var logo = Make ("Logo");
		logo.AddComponent<TestAnim> ().animator = logo.AddComponent<Animator> ();
		Make ("TimeReset").AddComponent<SetTimeAt> ();
	}

	static void Game ()
	{
		Make ("TimeReset").AddComponent<SetTimeAt> ();
		var cam = Make ("Main Camera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<AudioSource> ();

		var car = Make ("Car_Player");
		car.tag = "Player";
		var rb = car.AddComponent<Rigidbody> ();
		// Rigidbody.Step divides force by mass each frame and multiplies velocity by 1 - drag ×
		// dt, which is 0.98 for a 0.02 s frame.
		rb.mass = 20000;
		rb.drag = 1;
		car.AddComponent<Collider> ();
		car.AddComponent<pAIDetect> ();
		var player = car.AddComponent<pPlayer> ();
		player.health = 100;
		player.speedMov = 400000;
		player.cam = cam;
		player.carInGround = car.AddComponent<pCarInGround> ();
		player.healthBar = Make ("HealthBar").transform;
		player.fader = Make ("Fader", active: false);
		player.pause = Make ("Pause", active: false);
		player.win = Make ("Win", active: false);
		player.lose = Make ("Lose", active: false);
		var times = player.lose.AddComponent<pLoseBT> ();
		times.txtBT = Make ("BestTime").AddComponent<Text> ();
		times.txtYT = Make ("YourTime").AddComponent<Text> ();
		// These are prefabs: they stay out of Engine.objects and are only copied by Instantiate,
		// whose copies are named with "(Clone)".
		player.fxfire = new GameObject ("fxfire", true);
		player.fxexp = new GameObject ("fxexp", true);
		player.txtScore = Make ("Score").AddComponent<Text> ();
		var timer = Make ("TimerB");
		timer.AddComponent<Text> ();
		timer.AddComponent<TimerB> ();

		// Instantiate copies every component except the Transform by MemberwiseClone, so each
		// copy's pAI still refers to these same fire objects.
		var police = new GameObject ("Police", true) { tag = "Police" };
		police.AddComponent<NavMeshAgent> ();
		police.AddComponent<Rigidbody> ();
		police.AddComponent<Collider> ();
		var ai = police.AddComponent<pAI> ();
		ai.fire = new GameObject ("fire", true);
		ai.fire2 = new GameObject ("fire2", true);
		ai.fire.SetActive (false);
		ai.fire2.SetActive (false);
		Make ("SpawnBots").AddComponent<pSpawns> ().goPolice = police;
		// The first Spawn, at (20, 20), is the one that "touch Spawn" reaches.
		foreach (var (x, z) in new[] { (20f, 20f), (-20f, 20f), (0f, -25f) })
		{
			var spawn = Make ("Spawn", x, z);
			spawn.tag = "Spawn";
			spawn.AddComponent<MeshRenderer> ();
			spawn.AddComponent<Collider> ();
			spawn.AddComponent<pSpawn> ();
		}

		var text = new GameObject ("CoinText", true);
		text.AddComponent<pScoreText> ().t = 1;
		// This makes three coins, at z = 10, 20 and 30.
		for (int z = 10; z <= 30; z += 10)
		{
			var coin = Make ("Coin", 0, z);
			coin.AddComponent<Collider> ();
			coin.AddComponent<pCoin> ().text = text;
		}
		var health = Make ("Health", 0, 40);
		health.AddComponent<Collider> ();
		health.AddComponent<pHealth> ();

		Make ("Stars").AddComponent<pStars> ().star = Enumerable.Range (0, 5).Select (i => Make ("Star", active: false)).ToArray ();
		Make ("Shadow").AddComponent<pShadow> ().player = car.transform;
		var barrel = Make ("Barrel", 10, 10);
		// While kinematic, Step leaves the barrel in place.
		barrel.AddComponent<Rigidbody> ().isKinematic = true;
		barrel.AddComponent<Collider> ();
		barrel.AddComponent<RBOnCollision> ();
		foreach (var sound in new[] { "sndDamage", "sndExp", "sndCoin", "sndHealth" })
		{
			// Tests read each sound's plays count by its object's name.
			Make (sound).AddComponent<AudioSource> ();
		}
	}
}
