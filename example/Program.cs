// The start: plays the engine's part on the stand-in engine in stubs/UnityEngine. It builds level 0
// in code, with blank placeholders for art and sound, runs 60 frames a second of game time, and
// takes a player's taps and drags as typed commands, one a line, until the input ends:
//   tap NAME          OnMouseDown, then OnMouseUpAsButton, on the active object of that name
//   tap NAME METHOD   a UI button's click: that method of the object, by SendMessage
//   drag PIXELS       a horizontal drag of that many pixels (negative: to the left)
//   wait SECONDS      runs the frames
//   show              what the screen and the prefs show
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Batch;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scene.Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
			Scene.Command(line);
	}
}

public static class Scene
{
	public const float Step = 1f / 60f;

	/// <summary>
	/// Registers the builder as level 0, starts the program with it and runs the first frame.
	/// </summary>
	public static void Launch()
	{
		Host.RegisterLevel(0, Build);
		Host.Launch(0);
		Host.Frame(Step);
	}

	static GameObject Make(string name, GameObject parent, string tag = null)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.parent = parent == null ? null : parent.transform;
		return g;
	}

	/// <summary>
	/// A button with its script and child 0 the Renderer that the scripts tint.
	/// </summary>
	static T Button<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject button = Make(name, parent);
		Make("face", button).AddComponent<Renderer>();
		return button.AddComponent<T>();
	}

	static GameObject Digits(string name, GameObject parent, string tag = null)
	{
		GameObject digits = Make(name, parent, tag);
		for (int place = 0; place < 5; place++)
		{
			GameObject digit = Make("digit" + place, digits);
			digit.AddComponent<Renderer>();
			digit.AddComponent<handleScore>().place = place;
		}
		return digits;
	}

	/// <summary>
	/// An Animation with these clips, of these lengths, and child 0 the Renderer that is tinted.
	/// </summary>
	static GameObject Animated(string name, string tag, params (string clip, float length)[] clips)
	{
		GameObject animated = Make(name, null, tag);
		Animation animation = animated.AddComponent<Animation>();
		foreach ((string clip, float length) in clips)
			animation.AddClip(clip, length);
		Make("sprite", animated).AddComponent<Renderer>();
		return animated;
	}

	static T Placeholder<T>(string name) where T : UnityEngine.Object, new()
	{
		return new T { name = name };
	}

	/// <summary>
	/// The cube or backcube: child 0 the body, 1 to 4 the minis (blank on backcube), then the slots
	/// 1 to 4. collision.cs maps side i, at yaw 45 + 90i, to big2, big3, big4, big1, so slot n sits
	/// on side (n + 2) % 4.
	/// </summary>
	static GameObject[] Cube(GameObject cube, string slotName, bool minis)
	{
		cube.transform.localPosition = new Vector3(0, 1, 0);
		Make("face", Make("body", cube)).AddComponent<Renderer>();
		for (int i = 1; i < 5; i++)
		{
			GameObject mini = Make("mini" + i, cube, minis ? "mini" + i : null);
			for (int y = 0; y < 4 && minis; y++)
				Make("part" + y, mini).AddComponent<Renderer>();
		}
		GameObject[] slots = new GameObject[4];
		for (int n = 1; n < 5; n++)
		{
			slots[n - 1] = Make(slotName + n, cube);
			float yaw = (45 + 90 * ((n + 2) % 4)) * Mathf.PI / 180;
			slots[n - 1].transform.localPosition = new Vector3(Mathf.Sin(yaw), 0, Mathf.Cos(yaw)) * 1.5f;
			slots[n - 1].AddComponent<Renderer>();
		}
		return slots;
	}

	/// <summary>
	/// Builds level 0, in the layout that the scripts' comments state.
	/// </summary>
	public static void Build()
	{
		GameObject dd = Make("dd", null, "dd");
		soundFade sound = dd.AddComponent<soundFade>();
		sound.click = Placeholder<AudioClip>("click");
		sound.connect = Placeholder<AudioClip>("connect");
		sound.fail = Placeholder<AudioClip>("fail");
		sound.combo = Placeholder<AudioClip>("combo");
		sound.over = Placeholder<AudioClip>("over");
		dd.AddComponent<AudioSource>().clip = Placeholder<AudioClip>("music");
		dd.AddComponent<AudioSource>();
		BatchScript batch = dd.AddComponent<BatchScript>();
		batch.BatchPlugin = dd.AddComponent<BatchPlugin>();
		dd.AddComponent<AdsTimer>().enabled = false;
		dd.AddComponent<DontDestroy>();
		batch.Appgratis = Make("Appgratis", dd);
		batch.Appgratis.AddComponent<closeAppgratis>();
		batch.redeem = Make("redeem", batch.Appgratis);
		batch.redeem_yes = Make("redeem_yes", batch.Appgratis);
		batch.tekstas = Make("message", batch.redeem_yes).AddComponent<Text>();
		batch.redeem_no = Make("redeem_no", batch.Appgratis);
		batch.restore = Make("restore", batch.Appgratis);
		batch.restore_yes = Make("restore_yes", batch.Appgratis);
		batch.restore_no = Make("restore_no", batch.Appgratis);
		batch.fonas = Make("fonas", batch.Appgratis);
		foreach (Transform panel in batch.Appgratis.transform)
			panel.gameObject.SetActive(false);

		GameObject gameCenter = Make("GameCenter", null);
		gameCenter.AddComponent<DontDestroy1>();
		gameCenter.AddComponent<GameCenterEventListener>();

		Init init = Make("Init", null, "init").AddComponent<Init>();
		init.cube = Make("cube", null, "maincube");
		init.cube.AddComponent<RotateCube>();
		init.cube.AddComponent<Collider>().radius = 1.5f;
		GameObject[] big = Cube(init.cube, "big", true);
		init.big1 = big[0];
		init.big2 = big[1];
		init.big3 = big[2];
		init.big4 = big[3];
		foreach (GameObject slot in big)
		{
			slot.AddComponent<Collider>().radius = 0.6f;
			slot.AddComponent<mirksejimas>();
		}
		init.backcube = Make("backcube", null);
		GameObject[] backbig = Cube(init.backcube, "backbig", false);
		init.backbig1 = backbig[0];
		init.backbig2 = backbig[1];
		init.backbig3 = backbig[2];
		init.backbig4 = backbig[3];
		init.cube.transform.localScale = new Vector3(300, 300, 300);
		init.backcube.transform.localScale = new Vector3(406, 406, 406);
		init.tts = Make("tts", null);
		init.tut = Make("tut", null);
		init.tut.transform.localPosition = new Vector3(0, 1, 0);
		init.tut.AddComponent<Collider>().radius = 5;

		init.logo = Make("logo", null);
		init.menu = Make("menu", null, "mMenu");
		Button<Play>("Play", init.menu);
		Button<Credits>("Credits", init.menu);
		MuteButton mute = Button<MuteButton>("Mute", init.menu);
		Make("icon", mute.gameObject).AddComponent<Renderer>();
		mute.btn_muted = Placeholder<Texture2D>("btn_muted");
		mute.btn_unmuted = Placeholder<Texture2D>("btn_unmuted");
		Button<AchievementsButton>("Achievements", init.menu);
		Button<Leaderboard_button>("Leaderboard", init.menu);
		init.credits = Make("credits", null);
		Button<FacebookButton>("Facebook", init.credits);
		Button<MoreGamesButton>("MoreGames", init.credits);
		init.back = Button<Back>("Back", null).gameObject;
		init.moreButtons = Make("moreButtons", init.logo);
		Button<BatchRedeem>("Redeem", init.moreButtons);
		Button<BatchRestore>("Restore", init.moreButtons);

		init.gover = Make("gover", null, "gover");
		Button<Retry>("Retry", init.gover);
		Button<MainMenu>("MainMenu", init.gover);
		init.pauseMenu = Make("pauseMenu", null, "pWind");
		Button<Resume>("Resume", init.pauseMenu);
		Button<Retry>("Retry", init.pauseMenu);
		Button<MainMenu>("MainMenu", init.pauseMenu);
		init.pause = Make("Pause", null);
		init.pause.AddComponent<PauseGame>();
		Make("face", Make("icon", init.pause)).AddComponent<Renderer>();

		init.scores.Add(Digits("score", null, "scores"));
		init.scores.Add(Digits("score", null, "scores"));
		init.scoreWind = Make("scoreWind", null);
		Digits("digits", init.scoreWind);
		Animated("combo", "combo", ("combo", 1f));
		init.effect = Animated("effect", null, ("start_effect", 0.5f), ("end_effect", 0.5f));
		init.animControl = Make("animControl", null);
		init.animControl.AddComponent<animControl>().enabled = false;
		init.finger = Make("finger", null);
		init.finger.AddComponent<finger_move>();
		init.blink = Make("blink", null);
		init.blink.AddComponent<GUITexture>();
		init.blink.AddComponent<blinking>();

		GameObject triangle = Make("triangle", null, "trCont");
		triangle.transform.localPosition = new Vector3(0, 1, init.atstumas);
		Make("collider", triangle).AddComponent<collision>();
		triangle.transform.GetChild(0).gameObject.AddComponent<Collider>().radius = 0.1f;
		Make("body", triangle);
		Make("line", triangle).AddComponent<LineRenderer>();
		Make("link", triangle).AddComponent<LineRenderer>();
		Make("shadow", triangle);
		Make("mark", triangle).AddComponent<Renderer>();
		GameObject piece = Make("piece", triangle);
		piece.AddComponent<sprogimas1>().enabled = false;
		piece.AddComponent<sprogimas>().enabled = false;
		Make("mesh", piece).AddComponent<Renderer>();
		Host.MakePrefab(triangle);
		init.obj = triangle;

		GameObject popup = Make("popup", null);
		Button<BatchCrossLink>("Download", popup).popup = popup;
		Button<BatchPopupClose>("Close", popup).popup = popup;
	}

	public static void Wait(float seconds)
	{
		for (int frame = 0; frame < Math.Round(seconds / Step); frame++)
			Host.Frame(Step);
	}

	/// <summary>
	/// The finger goes down in the middle of the screen, moves over ten frames, and is lifted.
	/// </summary>
	public static void Drag(float pixels)
	{
		Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Input.mouseHeld = true;
		Host.Frame(Step);
		for (int i = 1; i <= 10; i++)
		{
			Input.mousePosition = new Vector3(Screen.width / 2f + pixels * i / 10, Screen.height / 2f, 0);
			Host.Frame(Step);
		}
		Input.mouseHeld = false;
		Host.Frame(Step);
	}

	/// <summary>
	/// A tap on the active object of that name; false when there is none.
	/// </summary>
	public static bool Tap(string name, string method = null)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine(name + " is not on the screen");
			return false;
		}
		if (method != null)
			target.SendMessage(method);
		else
		{
			target.SendMessage("OnMouseDown");
			target.SendMessage("OnMouseUpAsButton");
		}
		return true;
	}

	/// <summary>
	/// The number that a row of handleScore digits shows.
	/// </summary>
	public static int ShownScore(GameObject digits)
	{
		int score = 0;
		foreach (Transform digit in digits.transform)
			score += (int)Math.Round(digit.GetComponent<Renderer>().material.mainTextureOffset.x * 10) * (int)Math.Pow(10, digit.GetComponent<handleScore>().place);
		return score;
	}

	public static string Show()
	{
		Init init = GameObject.FindGameObjectWithTag("init").GetComponent<Init>();
		string[] screens = { "logo", "menu", "credits", "Back", "moreButtons", "cube", "Pause", "pauseMenu", "gover", "scoreWind", "popup", "finger", "blink", "tut", "redeem", "redeem_yes", "redeem_no", "restore", "restore_yes", "restore_no" };
		List<string> lines = new List<string>();
		lines.Add("on the screen: " + string.Join(" ", screens.Where(s => GameObject.Find(s) != null)));
		lines.Add(string.Format(CultureInfo.InvariantCulture, "score {0}, cube yaw {1:F1}", ShownScore(init.scores[0]), init.cube.transform.eulerAngles.y));
		if (init.scoreWind.activeSelf)
			lines.Add("final score " + ShownScore(init.scoreWind.transform.GetChild(0).gameObject));
		foreach (GameObject triangle in GameObject.FindGameObjectsWithTag("trCont"))
			lines.Add(string.Format(CultureInfo.InvariantCulture, "triangle at yaw {0:F1}, {1:F2} from the cube", triangle.transform.eulerAngles.y, Vector3.Distance(triangle.transform.position, init.cube.transform.position)));
		lines.Add("slots filled:" + string.Concat(new[] { init.big1, init.big2, init.big3, init.big4 }.Where(s => s.activeSelf).Select(s => " " + s.name)));
		lines.Add(string.Format("prefs: tutorial {0}, mute {1}, ads {2}", PlayerPrefs.GetInt("tutorial"), PlayerPrefs.GetInt("mute"), PlayerPrefs.GetInt("ads")));
		return string.Join(Environment.NewLine, lines);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Console.WriteLine("> " + line);
		if (words[0] == "tap" && words.Length > 1)
			Tap(words[1], words.Length > 2 ? words[2] : null);
		else if (words[0] == "drag" && words.Length == 2)
			Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "wait" && words.Length == 2)
			Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "show")
			Console.WriteLine(Show());
		else
			Console.WriteLine("commands: tap NAME [METHOD], drag PIXELS, wait SECONDS, show");
	}
}
