// The start: plays the stand-in player's part. It builds each scene's objects in code (engine
// scenes can't be had here; art is a blank placeholder: a named Sprite, AudioClip or Font), loads
// mainScene or the scene named as its argument, and runs frames from typed commands:
// tap NAME, wait SECONDS, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders for the player run inside Engine.LoadScene and make every object in code, while
/// the static prefabs set tracks which objects are prefabs so anything built under one is made as a
/// prefab too.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each simulated frame lasts one sixtieth of a second, and the wait command turns seconds into
	/// a count of these frames.
	/// </summary>
	const float FrameTime = 1f / 60f;
	/// <summary>
	/// Make reads this set to decide whether a child must itself be made with Engine.Prefab, which
	/// keeps it out of the scene until it is instantiated.
	/// </summary>
	static HashSet<GameObject> prefabs = new HashSet<GameObject>();
	/// <summary>
	/// One shared placeholder Font goes to every Label and to each script given a font field.
	/// </summary>
	static Font font = new Font("font");

	public static void Main(string[] args)
	{
		// UTF8Encoding(false) writes UTF-8 with no byte order mark, so the Japanese label text
		// prints as characters and the output starts with no extra bytes.
		Console.OutputEncoding = new UTF8Encoding(false);
		// Scripts load scenes through Application.LoadLevel, which looks names up in this same
		// table; a name missing here prints "no scene" and the current scene stays.
		Engine.AddScene("mainScene", MainScene);
		Engine.AddScene("TutorialScene", TutorialScene);
		Engine.AddScene("levelUpScene", LevelUpScene);
		Engine.AddScene("questScene", QuestScene);
		Engine.AddScene("zukanScene", ZukanScene);
		// Scene1 builds nothing, so loading it leaves only the objects kept across loads.
		Engine.AddScene("Scene1", () => { });
		Engine.AddScene("FadeSample", FadeSampleScene);
		// The first argument picks the start scene; an unknown name prints "no scene" and leaves
		// the world empty.
		Engine.LoadScene(args.Length > 0 ? args[0] : "mainScene");

		// ReadLine gives null at the end of input, which ends the loop just as quit does.
		TextReader input = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "") continue;
			// Each command is echoed after "> " so the output reads as a transcript.
			Console.WriteLine("> " + line);
			// The line is split at its first space: "wait 1.5" gives command "wait" and argument
			// "1.5", while a bare "show" gives an empty argument.
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			float seconds;
			// Only a wait command reaches the parse; the invariant culture means the decimal point
			// is always a dot, and a negative value is refused. The frame count is seconds divided
			// by FrameTime, rounded: wait 1 runs 60 frames, wait 0.01 rounds 0.6 up to 1 frame,
			// and wait 0.005 rounds 0.3 to 0, so no frame runs.
			if (command == "quit") break;
			else if (command == "tap") Tap(arg);
			else if (command == "show") Show();
			else if (command != "wait") Console.WriteLine("unknown command: " + line);
			else if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0) Console.WriteLine("not a number of seconds: " + arg);
			else for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Engine.Frame(FrameTime);
		}
	}

	/// <summary>Presses the pointer over the object for a frame, then releases it (a Button's onClick runs).</summary>
	static void Tap(string name)
	{
		// A name that is not found prints a message and runs no frame.
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("no active object: " + name);
			return;
		}
		Engine.Press(target.transform.position);
		// This first frame sees GetMouseButtonDown; Engine.Frame clears the flag at its end, and
		// Release then sets the up flag for the second frame.
		Engine.Frame(FrameTime);
		Engine.Release();
		Button button = target.GetComponent<Button>();
		// The listeners run between the two frames; objects with a Button but no Collider2D, such
		// as dialog buttons and FadeButton, respond only through this call.
		if (button != null) button.onClick.Invoke();
		Engine.Frame(FrameTime);
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects)
		{
			// Inactive objects and anything under a disabled Canvas are skipped; an object with no
			// Text, Slider or SpriteRenderer still prints its name.
			if (!go.activeInHierarchy || Hidden(go.transform)) continue;
			StringBuilder line = new StringBuilder("  " + go.name);
			Text text = go.GetComponent<Text>();
			// Newlines are escaped so each object stays on one output line.
			if (text != null) line.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
			Slider slider = go.GetComponent<Slider>();
			// The "R" format prints a float so that it reads back to the same value, for example
			// 0.1 and not 0.100000001.
			if (slider != null) line.Append(" slider " + slider.value.ToString("R", CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString("R", CultureInfo.InvariantCulture));
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.sprite != null) line.Append(" sprite " + sprite.sprite.name);
			// Up to two decimals are printed: a position of (2.5, -6) shows as "at 2.5,-6".
			if (sprite != null) line.Append(string.Format(CultureInfo.InvariantCulture, " at {0:0.##},{1:0.##}", go.transform.position.x, go.transform.position.y));
			// Colors are compared through their text, so a color whose text matches white's is
			// left out.
			if (sprite != null && sprite.color.ToString() != Color.white.ToString()) line.Append(" color " + sprite.color);
			Console.WriteLine(line);
		}
	}

	/// <summary>What lies on a disabled Canvas is not seen.</summary>
	static bool Hidden(Transform t)
	{
		// Checks the object and then each parent in turn; a disabled Canvas at any level hides it,
		// and the walk stops at the root, whose parent is null.
		Canvas canvas = t.GetComponent<Canvas>();
		return (canvas != null && !canvas.enabled) || (t.parent != null && Hidden(t.parent));
	}

	// ---- building blocks ----

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		// An object is a prefab exactly when its parent is one, and adding it to the set passes
		// this on to its own children.
		bool prefab = parent != null && prefabs.Contains(parent.gameObject);
		GameObject go = prefab ? Engine.Prefab(name) : new GameObject(name);
		if (prefab) prefabs.Add(go);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.position = new Vector2(x, y);
		return go;
	}

	/// <summary>
	/// Registering the object here makes children built under it with Make prefabs as well.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = Engine.Prefab(name);
		prefabs.Add(go);
		return go;
	}

	/// <summary>A tappable sprite: Physics2D.OverlapPoint finds it by its box.</summary>
	static GameObject ButtonObject(string name, float x, float y, Transform parent = null)
	{
		// The sprite is named after the object, and the 0.8 by 0.8 box means OverlapPoint hits
		// within 0.4 of the centre on each axis, so the menu buttons, set 2 apart, never overlap.
		GameObject go = Make(name, x, y, parent);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		go.AddComponent<Collider2D>().size = new Vector2(0.8f, 0.8f);
		return go;
	}

	static Text Label(string name, string text, Transform parent = null)
	{
		Text label = Make(name, 0, 0, parent).AddComponent<Text>();
		label.text = text;
		label.font = font;
		return label;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		return source;
	}

	static GameObject SpritePrefab(string name)
	{
		GameObject prefab = Prefab(name);
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		return prefab;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = SpritePrefab(name);
		effect.AddComponent<ParticleScript>();
		return effect;
	}

	/// <summary>Sets a script's field by name, as the scene file would; a field the script lacks is passed over.</summary>
	static void Set(object target, string field, object value)
	{
		// Public and private instance fields are both found; a missing field is skipped, but a
		// value of the wrong type makes SetValue throw.
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f != null) f.SetValue(target, value);
	}

	/// <summary>The screen switch, the menu buttons and the BGM that every scene with a menu has.</summary>
	static void Menu(string bgm)
	{
		// Every menu scene gets a Transition object with the se_menu clip, four buttons along y =
		// -4 at x = -3, -1, 1 and 3, and a BGM object that BGMFadeoutScript controls.
		GameObject transition = new GameObject("Transition");
		Sound(transition, "se_menu");
		transition.AddComponent<TransitionScript>();
		ButtonObject("battle", -3, -4);
		ButtonObject("quest", -1, -4);
		ButtonObject("levelUp", 1, -4);
		ButtonObject("zukan", 3, -4);
		GameObject music = new GameObject("BGM");
		// The flag is set while the scene is still being built, before Engine.LoadScene runs Awake
		// on the new objects.
		Sound(music, bgm).playOnAwake = true;
		music.AddComponent<BGMFadeoutScript>();
	}

	// ---- scenes (SCENES.md) ----

	static void MainScene()
	{
		Menu("bgm_battle");
		new GameObject("MainCharacter").AddComponent<MainCharacetRenderScript>();
		Slider bossSlider = new GameObject("BossSlider").AddComponent<Slider>();
		new GameObject("BossHPFrame");
		Transform topLeft = Make("TopLeft", 1, 3).transform;
		Transform bottomLeft = Make("BottomLeft", 7, 1).transform;
		GameObject damageCanvas = new GameObject("DamageCanvas");
		damageCanvas.AddComponent<Canvas>();
		new GameObject("timeCanvas").AddComponent<Canvas>();
		GameObject bai = ButtonObject("bai", -6, 4);
		Label("baiText", "通常", bai.transform);
		ButtonObject("5bai", -4, 4);
		ButtonObject("c", -2, 4);
		GameObject cirno = Make("Cirno", -6, 2.5f);
		cirno.AddComponent<SpriteRenderer>().sprite = new Sprite("cirno");
		cirno.AddComponent<cirnoScript>();

		// Index i holds the script of helper number i + 1, so helpers[0] is p1Script and
		// helpers[9] is p10Script.
		Component[] helpers = {
			Helper(1).AddComponent<p1Script>(), Helper(2).AddComponent<p2Script>(), Helper(3).AddComponent<p3Script>(),
			Helper(4).AddComponent<p4Script>(), Helper(5).AddComponent<p5Script>(), Helper(6).AddComponent<p6Script>(),
			Helper(7).AddComponent<p7Script>(), Helper(8).AddComponent<p8Script>(), Helper(9).AddComponent<p9Script>(),
			Helper(10).AddComponent<p10Script>()
		};
		// Every helper gets the same list of fields by name; a script that lacks one of them skips
		// it. Effects are named by number, for example effect3 and chargeEffect3 for p3.
		for (int i = 0; i < helpers.Length; i++)
		{
			Component helper = helpers[i];
			Set(helper, "effect", Effect("effect" + (i + 1)));
			Set(helper, "chargeEffect", Effect("chargeEffect" + (i + 1)));
			Set(helper, "bossSlider", bossSlider);
			Set(helper, "areaTopLeft", topLeft);
			Set(helper, "areaBottomRight", bottomLeft);
			Set(helper, "font", font);
			Set(helper, "canvasObject", damageCanvas);
		}
		((p1Script)helpers[0]).sanaeMiko = new Sprite("sanaeMiko");
		p5Script robotHelper = (p5Script)helpers[4];
		robotHelper.robots = new[] { SpritePrefab("robot1"), SpritePrefab("robot2"), SpritePrefab("robot3") };
		robotHelper.robotSound = new AudioClip("se_robot");
		robotHelper.exprosionSound = new AudioClip("se_explosion");
		((p10Script)helpers[9]).shuriken = SpritePrefab("shuriken");

		GameObject enemy = Prefab("enemy");
		enemy.AddComponent<SpriteRenderer>();
		Sound(enemy, "se_hit");
		// The 3 by 3 box means a tap within 1.5 of the enemy's centre on each axis hits it.
		enemy.AddComponent<Collider2D>().size = new Vector2(3, 3);
		sliderScript boss = enemy.AddComponent<sliderScript>();
		// There are 84 placeholder sprites, named enemy0 through enemy83.
		boss.enemys = new Sprite[84];
		for (int i = 0; i < 84; i++) boss.enemys[i] = new Sprite("enemy" + i);
		GameObject hanafubuki = Effect("hanafubuki");
		Sound(hanafubuki, "se_hanabi");
		hanafubuki.AddComponent<HanabiScript>();
		boss.hanafubukiEfffect = hanafubuki;
		boss.font = font;
		boss.clearSe = new AudioClip("se_clear");
		Make("TekiInstance", 4, 0).AddComponent<TekiInstanceScript>().enemyObject = enemy;
	}

	static GameObject Helper(int number)
	{
		// Helpers sit in two rows of five, 1.2 apart: p1 is at (-7, 1), p5 at (-7 + 4 × 1.2, 1) =
		// (-2.2, 1), p6 back at (-7, -1.5), and p10 at (-2.2, -1.5).
		GameObject helper = Make("p" + number, -7 + (number - 1) % 5 * 1.2f, number <= 5 ? 1 : -1.5f);
		helper.AddComponent<SpriteRenderer>().sprite = new Sprite("p" + number);
		Sound(helper, "se_attack" + number);
		return helper;
	}

	static void TutorialScene()
	{
		GameObject fukidasi = Prefab("fukidasi");
		Label("tutorialText", "", fukidasi.transform);
		GameObject menu = Prefab("menu");
		// These children of the menu prefab are prefabs as well; they have sprites but no
		// Collider2D, so OverlapPoint cannot hit them.
		foreach (string name in new[] { "battle", "quest", "levelUp", "zukan" })
			Make(name, 0, -4, menu.transform).AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		new GameObject("Canvas").AddComponent<Canvas>();
		GameObject tutorial = new GameObject("Tutorial");
		Sound(tutorial, "se_tutorial");
		TutorialScript script = tutorial.AddComponent<TutorialScript>();
		script.fukidasi = fukidasi;
		script.menu = menu;
		Make("TekiInstance", 4, 0).AddComponent<TekiInstanceScript>().enemyObject = SpritePrefab("enemy(1)");
	}

	/// <summary>
	/// Index i - 1 holds the name shown on row i, chara1 through chara10.
	/// </summary>
	static readonly string[] names = { "早苗", "静葉", "穣子", "雛", "にとり", "椛", "文", "神奈子", "諏訪子", "魔理沙" };

	static void LevelUpScene()
	{
		Menu("bgm_levelup");
		SpriteRenderer[] charas = new SpriteRenderer[10];
		for (int i = 1; i <= 10; i++)
		{
			// Rows run down from y = 5 - 0.9 = 4.1 for i = 1 to y = -4 for i = 10, and each lvup
			// button shares its row at x = 6.
			charas[i - 1] = Make("chara" + i, -6, 5 - i * 0.9f).AddComponent<SpriteRenderer>();
			charas[i - 1].sprite = new Sprite("chara" + i);
			// These labels start empty at (0, 0) with no parent; only their names and text are set
			// here.
			Label("lv" + i, "");
			Label("exp" + i, "");
			Label("attack" + i, "");
			Label("kaihou" + i, "レベルアップ");
			Label("name" + i, names[i - 1]);
			ButtonObject("lvup" + i, 6, 5 - i * 0.9f);
		}
		Label("nakama", "仲間　" + PlayerPrefs.GetInt("nakama", 0) + "/10");
		GameObject lvUp = new GameObject("LvUp");
		Sound(lvUp, "se_lvup");
		LvUpScript script = lvUp.AddComponent<LvUpScript>();
		script.kaihouEffect = Effect("kaihouEffect");
		script.charas = charas;
	}

	static void QuestScene()
	{
		Menu("bgm_quest");
		GameObject iyadaCanvas = Prefab("iyadaCanvas");
		iyadaCanvas.AddComponent<Canvas>();
		Label("kaiwa", "", iyadaCanvas.transform);
		GameObject quest = new GameObject("Quest");
		Sound(quest, "se_quest");
		QuestScript script = quest.AddComponent<QuestScript>();
		script.font = font;
		script.iyadaCanvas = iyadaCanvas;
		new GameObject("QuestCharacter").AddComponent<QuestCharacterRenderScript>();
		// Quest buttons sit in two rows: p1 to p5 at x = -6, -3.5, -1, 1.5 and 4 with y = 2, and
		// p6 to p10 at the same x with y = 0.
		for (int i = 1; i <= 10; i++) ButtonObject("p" + i, -6 + (i - 1) % 5 * 2.5f, i <= 5 ? 2 : 0);
		new GameObject("timeCanvas").AddComponent<Canvas>();
	}

	static void ZukanScene()
	{
		Menu("bgm_option");
		GameObject option = new GameObject("Option");
		OptionScript script = option.AddComponent<OptionScript>();
		// The first call builds the scene's own live Canvas1, and the second builds a prefab copy
		// with prefab children, which is the one handed to the script.
		OptionCanvas1(null);
		script.canvas1 = OptionCanvas1(Prefab("Canvas1"));
		script.canvas2 = OptionCanvas("Canvas2", "next3", "modoru1");
		script.canvas3 = OptionCanvas("Canvas3", "next4", "modoru2");
		script.canvas4 = OptionCanvas("Canvas4", "modoru3");
		new GameObject("AdfurikunUtility").AddComponent<AdfurikunUtility>();
	}

	/// <summary>The option page: the scene's own Canvas1, or the prefab given.</summary>
	static GameObject OptionCanvas1(GameObject canvas)
	{
		// A null argument means a live scene object named Canvas1 is made.
		canvas = canvas ?? new GameObject("Canvas1");
		canvas.AddComponent<Canvas>();
		Label("bgmText", "サウンド ON", canvas.transform);
		Label("effectText", "エフェクト　大", canvas.transform);
		Label("toubatuNum", "", canvas.transform);
		string[] buttons = { "BGMbutton", "Effectbutton", "TwitterLogo_#55acee", "LINE_icon02", "HELP", "osusume" };
		// The six buttons run along y = 2 at x = -5, -3, -1, 1, 3 and 5.
		for (int i = 0; i < buttons.Length; i++) ButtonObject(buttons[i], -5 + i * 2, 2, canvas.transform);
		return canvas;
	}

	/// <summary>A help page prefab with its buttons.</summary>
	static GameObject OptionCanvas(string name, params string[] buttons)
	{
		GameObject canvas = Prefab(name);
		canvas.AddComponent<Canvas>();
		for (int i = 0; i < buttons.Length; i++) ButtonObject(buttons[i], -1 + i * 2, 0, canvas.transform);
		return canvas;
	}

	static void FadeSampleScene()
	{
		GameObject fadeButton = new GameObject("FadeButton");
		FadeSample sample = fadeButton.AddComponent<FadeSample>();
		// FadeButton has no Collider2D, so only Tap's direct onClick call reaches FadeScene.
		fadeButton.AddComponent<Button>().onClick.AddListener(sample.FadeScene);
	}
}
