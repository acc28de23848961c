// Unity's part for the game's two levels: what the scenes hold, built from the scripts of src/, and
// what the player and the phone do. Textures and sounds are blank placeholders named after their
// fields. The start (Program.cs) and the tests both use it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using pellerex;

public static class Levels
{
	public const float frame = 1 / 30f;

	/// <summary>Objects of the running "Main" level.</summary>
	public static GameObject player, label;

	/// <summary>A clean engine as an Android phone (unless told otherwise) on a local network,
	/// with the PlayerPrefs of the last launch from the data folder, both levels registered,
	/// after the first frame of "StartScene".</summary>
	public static void Start(string dataPath, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Engine.Reset();
		Facebook.FB.Reset();
		string prefs = Path.Combine(dataPath, "prefs.txt");
		if (File.Exists(prefs))
			foreach (string[] pref in File.ReadAllLines(prefs).Select(l => l.Split('=')))
				PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
		Screen.width = 800;
		Screen.height = 480;
		Application.platform = platform;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Application.persistentDataPath = dataPath;
		Engine.RegisterLevel("StartScene", BuildStartScene);
		Engine.RegisterLevel("Main", BuildMain);
		Application.LoadLevel(0);
		Wait(2 * frame);
	}

	/// <summary>At the end of a launch: keeps the PlayerPrefs in the data folder.</summary>
	public static void SavePrefs()
	{
		File.WriteAllLines(Path.Combine(Application.persistentDataPath, "prefs.txt"),
			PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value));
	}

	public static void BuildStartScene()
	{
		new GameObject("GameControl").AddComponent<GameControl>();
		control menu = Assets(new GameObject("Menu").AddComponent<control>());
		menu.tx = 0.25f; menu.ty = 0.05f; menu.tw = 0.5f; menu.th = 0.25f;
		menu.px = 0.33f; menu.py = 0.4f;
		menu.rx = 0.1f; menu.ry = 0.7f;
		menu.sx = 0.3f; menu.sy = 0.7f;
		menu.ax = 0.5f; menu.ay = 0.7f;
		new GameObject("GoogleAds").AddComponent<GoogleAds>();
	}

	public static void BuildMain()
	{
		GameObject background = new GameObject("Background") { tag = "Background" };
		background.AddComponent<Renderer>();
		background.AddComponent<AudioSource>();
		BackgroundControl screens = Assets(background.AddComponent<BackgroundControl>());
		screens.scrollSpeed = 0.01f;
		screens.scrollDirection = new Vector3(1, 0, 0);
		screens.px = 0.85f; screens.py = 0.02f;
		screens.rx = 0.1f; screens.ry = 0.8f;
		screens.sx = 0.25f; screens.sy = 0.8f;
		screens.shx = 0.4f; screens.shy = 0.8f;
		screens.ax = 0.55f; screens.ay = 0.8f;
		screens.tx = 0.4f; screens.ty = 0.62f;
		screens.lx = 0.3f; screens.ly = 0.05f;

		GameObject fragments = new GameObject("Fragments");
		fragments.AddComponent<FragmentGroup>();
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = new GameObject("Fragment");
			piece.transform.parent = fragments.transform;
			piece.transform.position = new Vector3(0, 10 * i, 0);
			piece.AddComponent<SpriteRenderer>();
			piece.AddComponent<Rigidbody2D>();
			piece.AddComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D();
			piece.AddComponent<Fragment>();
		}
		Engine.Prefab(fragments);

		label = new GameObject("Label");
		label.AddComponent<GUIText>();
		FlashingText flashing = label.AddComponent<FlashingText>();
		flashing.fromColor = Color.white;
		flashing.toColor = Color.red;

		player = new GameObject("Player");
		player.transform.position = new Vector3(150, 100, 0);
		player.AddComponent<Animator>().Play("Base Layer.Running");
		player.AddComponent<AudioSource>();
		GameObject detector = new GameObject("Detector");
		detector.transform.parent = player.transform;
		detector.AddComponent<Detector>();
		Player script = Assets(player.AddComponent<Player>());
		script.detecto = detector;
		script.label = label;
		script.fragmentPrefab = fragments;

		GameObject wall = new GameObject("Wall") { tag = "Enemy" };
		wall.AddComponent<Rigidbody2D>();
		wall.AddComponent<Collider2D>();
		wall.AddComponent<Animator>();
		wall.AddComponent<AudioSource>();
		wall.AddComponent<WallController>();
		Engine.Prefab(wall);
		GameObject spawn = new GameObject("SpawnWall");
		spawn.transform.position = new Vector3(Screen.width, 100, 0);
		spawn.AddComponent<SpawnWall>().prefab = wall;
	}

	/// <summary>Blank textures and sounds named after the script's fields.</summary>
	static T Assets<T>(T script)
	{
		foreach (FieldInfo field in typeof(T).GetFields())
			if (field.FieldType == typeof(Texture2D))
				field.SetValue(script, new Texture2D(1, 1, TextureFormat.RGB24, false) { name = field.Name });
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, new AudioClip { name = field.Name });
		return script;
	}

	/// <summary>Frames of 1/30 s.</summary>
	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / frame); i++) Engine.Frame(frame);
	}

	/// <summary>Taps the n-th button drawn with that texture in the last frame; false when there
	/// is none.</summary>
	public static bool Click(string texture, int n = 1)
	{
		var drawn = Engine.drawn.Where(d => d.texture == texture).Skip(n - 1).Take(1).ToList();
		if (drawn.Count == 0) return false;
		Rect r = drawn[0].rect;
		Click(new Vector2(r.x + r.width / 2, r.y + r.height / 2));
		return true;
	}

	public static void Click(Vector2 point)
	{
		Engine.click = point;
		Engine.Frame(frame);
	}

	/// <summary>A touch that ends in one frame, as the player taps to smash.</summary>
	public static void Tap()
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(400, 240) } };
		Engine.Frame(frame);
		Input.touches = new Touch[0];
	}

	/// <summary>The attack a tap started reaches the nearest wall; false when no attack was
	/// started or no wall is there.</summary>
	public static bool Smash()
	{
		Animator animator = player.GetComponent<Animator>();
		GameObject wall = NearestWall();
		if (wall == null || !animator.triggers.Remove("Attack")) return false;
		animator.Play("Base Layer.Attacking");
		Engine.Frame(frame);
		player.SendMessage("OnTriggerEnter2D", wall.GetComponent<Collider2D>());
		Engine.Frame(frame);
		animator.Play("Base Layer.Running");
		return true;
	}

	/// <summary>The nearest wall reaches the player; false when there is no wall.</summary>
	public static bool Hit()
	{
		GameObject wall = NearestWall();
		if (wall == null) return false;
		player.SendMessage("OnCollisionEnter2D", new Collision2D { collider = wall.GetComponent<Collider2D>() });
		Engine.Frame(frame);
		return true;
	}

	/// <summary>The Android side reports the end of the save-me video.</summary>
	public static void Video()
	{
		GameControl.control.gameObject.SendMessage("OnVungleEnd");
		Engine.Frame(frame);
	}

	public static GameObject NearestWall()
	{
		return GameObject.FindGameObjectsWithTag("Enemy")
			.OrderBy(w => Math.Abs(w.transform.position.x - player.transform.position.x)).FirstOrDefault();
	}
}
