// The start: plays Unity's part. It builds the Menu scene from the game's classes, as the editor's
// scene and prefabs hold it (blank placeholders for art and sound), and runs a frame per command.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	/// <summary>
	/// Seconds per frame. Each command except wait runs exactly one frame of this length, and wait
	/// runs about seconds / Delta frames.
	/// </summary>
	const float Delta = 0.1f;

	/// <summary>
	/// Reads commands until input ends or Application.Quit sets Host.quit. An ArgumentException,
	/// such as an unknown path from Find or an unknown key name from Enum.Parse, is printed and the
	/// loop goes on.
	/// </summary>
	static void Main() {
		Start();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (ArgumentException e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	/// <summary>
	/// Register builds the Menu scene through Load at once. This first frame then calls Start on
	/// the scripts that went live during that load.
	/// </summary>
	public static void Start() {
		Host.Register(new[] { "Menu" }, Load);
		Host.Frame(Delta);
	}

	// One command, then a frame: "<object path> <method> [text]", "key Escape", "tap",
	// "enter <zone> <object>", "wait <seconds>" or "show".
	public static void Run(string line) {
		// The split gives at most three parts, so the text argument may hold spaces: "A/B Say
		// hello there" gives "A/B", "Say" and "hello there".
		var w = line.Split(' ', 3);
		var key = KeyCode.None;
		switch (w[0]) {
		case "key":
			// The key is held only for this command's frame, and Frame clears it at the end.
			key = Enum.Parse<KeyCode>(w[1]);
			break;
		case "enter":
			Host.Enter(Find(w[1]), Find(w[2]));
			break;
		case "wait":
			// Counts down in Delta steps while more than half a step is left, which absorbs float
			// rounding: "wait 1" runs 10 frames. The return skips the one extra frame that the
			// other commands get.
			for (float t = float.Parse(w[1]); t > Delta / 2; t -= Delta) {
				Host.Frame(Delta);
			}
			return;
		case "show":
			// Printed before the frame runs, so it shows the state the previous command left.
			foreach (var g in Host.Roots) {
				Show(g.transform, "");
			}
			break;
		case "tap":
			break;
		default:
			// Without a third word the value is null, and Call passes it only to a method that
			// takes one parameter.
			Find(w[0]).SendMessage(w[1], w.Length > 2 ? w[2] : null);
			break;
		}
		// Only "tap" presses, for this one frame, a button that covers the middle of the screen.
		Host.Frame(Delta, key, w[0] == "tap");
	}

	static GameObject Find(string path) {
		// GameObject.Find sees only active objects, so an inactive object fails here as well.
		return GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);
	}

	static void Show(Transform t, string indent) {
		var g = t.gameObject;
		// An inactive object hides its whole subtree, active children included.
		if (!g.activeSelf) return;
		var text = g.GetComponent<Text>();
		var anim = g.GetComponent<Animator>();
		// One line per object: its name, then its Text in quotes, then the names of its Animator's
		// true bools, e.g. weaponDetail [playAnimation].
		Console.WriteLine(indent + g.name + (text == null ? "" : " \"" + text.text + "\"")
			+ (anim == null ? "" : " [" + string.Join(" ", anim.bools.Where(b => b.Value).Select(b => b.Key)) + "]"));
		for (int i = 0; i < t.childCount; i++) {
			Show(t.GetChild(i), indent + "  ");
		}
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// A prefab stays outside the scene until Instantiate copies it. The tag lets the copy be found
	/// by FindWithTag, and the Collider is what Host.Enter hands to OnTriggerEnter when the copy
	/// enters a zone.
	/// </summary>
	static GameObject Prefab(string name, string tag) {
		var g = Host.Prefab(name);
		g.tag = tag;
		g.AddComponent<Collider>();
		return g;
	}

	static Animator Anim(string name, GameObject parent) {
		var g = Obj(name, parent);
		g.AddComponent<MainMenuAnimController>();
		return g.AddComponent<Animator>();
	}

	static GameObject Panel(string name, GameObject parent, bool active) {
		var g = Obj(name, parent, active);
		g.AddComponent<MainMenuBtnClick>();
		return g;
	}

	/// <summary>
	/// Each named part becomes a child of the panel with its own Animator.
	/// </summary>
	static GameObject PlayPanel(string name, params string[] parts) {
		var g = Host.Prefab(name);
		g.AddComponent<GamePlayMenuBtnClick>();
		foreach (var part in parts) {
			Obj(part, g).AddComponent<Animator>();
		}
		return g;
	}

	static void Click(GameObject g, MenuWeaponControlar controlar, int item) {
		var click = g.AddComponent<MenuWeaponClick>();
		click.menuWeaponControlar = controlar;
		// item runs from 0 to 3, matching the values of GunItems.
		click.gunItem = (MenuWeaponControlar.GunItems)item;
		click.audioClip = new[] { new AudioClip(), new AudioClip() };
	}

	static GameSucess Zone(GameObject track, string name) {
		var zone = Obj(name, track).AddComponent<GameSucess>();
		zone.lap = 2;
		return zone;
	}

	/// <summary>
	/// Host.Load calls this with loading set, so Sync defers every Awake and OnEnable until the
	/// whole scene is built and wired. The scene name is ignored because Menu is the only scene
	/// registered.
	/// </summary>
	static void Load(string scene) {
		// The menu is a prefab, so it takes part only as the copy named MainMenu(Clone).
		// Instantiate remaps that copy's fields from this hierarchy's objects to the copy's own
		// objects.
		var menu = Host.Prefab("MainMenu");
		menu.AddComponent<AudioSource>();
		var mm = menu.AddComponent<MainMenu>();
		mm.btnClickSound = new[] { new AudioClip(), new AudioClip() };
		mm.googleMobileAdsScript = menu.AddComponent<GoogleMobileAdsScript>();
		mm.startAppAds = menu.AddComponent<StartAppAds>();
		mm.soundController = menu.AddComponent<SoundController>();
		mm.firstMenu = Panel("firstMenu", menu, true);
		mm.settingsMenu = Panel("settingsMenu", menu, false);
		mm.settingsMenu.AddComponent<MainMenuAnimController>();
		// The same Animator fills both fields.
		mm.settingsAnim = mm.SettingAnim = mm.settingsMenu.AddComponent<Animator>();
		mm.cridetMenu = Panel("cridetMenu", menu, false);
		mm.helpPanel = Panel("helpPanel", menu, false);
		mm.quiteMenu = Panel("quiteMenu", menu, false);
		var cars = mm.weaponMenu = Panel("weaponMenu", menu, false);
		var controlar = cars.AddComponent<MenuWeaponControlar>();
		// Indexed by the shown car, from 0 to 3, and car 0 costs nothing.
		controlar.price = new[] { 0, 500, 1000, 2000 };
		// The chained assignments give MainMenu and the controller the very same Animators.
		mm.weaponDetailAnim = controlar.weaponDetailAnim = Anim("weaponDetail", cars);
		mm.weaponPriceAnim = controlar.weaponPriceAnim = Anim("weaponPrice", cars);
		mm.GunSelection = controlar.GunSelection = Anim("GunSelection", cars);
		mm.PricePanel = Anim("PricePanel", cars);
		mm.gunPurchasePanel = Anim("gunPurchasePanel", cars);
		for (int i = 0; i < 4; i++) {
			// The names come from GunItems, so the cars are weaponMenu/Car1 to weaponMenu/Car4.
			Click(Obj(((MenuWeaponControlar.GunItems)i).ToString(), cars), controlar, i);
		}
		Click(controlar.DaligBox = Obj("DaligBox", cars, false), controlar, 0);
		Click(controlar.rewardPanel = Obj("rewardPanel", cars, false), controlar, 0);
		// rewardScreen writes the coin total into this Text when it opens the panel.
		controlar.totalCoinsText = controlar.rewardPanel.AddComponent<Text>();

		// An active scene root, which PlayBtn finds by its name, ManuManger.
		var manager = Obj("ManuManger").AddComponent<ManuManger>();
		manager.MainMenu = menu;

		var gp = manager.gamePlay = Obj("GamePlay", null, false);
		var play = gp.AddComponent<GamePlay>();
		play.googleMobileAdsScript = gp.AddComponent<GoogleMobileAdsScript>();
		play.startAppAds = gp.AddComponent<StartAppAds>();
		play.timer = gp.AddComponent<Timer>();
		// Created disabled, and Frame calls Update only on enabled scripts.
		play.timer.enabled = false;
		play.timer.audioSource = gp.AddComponent<AudioSource>();
		play.btnClickSound = new[] { new AudioClip() };
		play.texTutorial = new Texture();
		play.parentObject = Obj("Canvas", gp).transform;
		play.gameOn = PlayPanel("GameOn");
		play.gamepause = PlayPanel("GamePause");
		play.gameOver = PlayPanel("GameOver", "Reward", "Objective", "Share");
		Obj("gameOverText", play.gameOver).AddComponent<Text>();
		play.gameSucess = PlayPanel("GameSucces");
		Obj("SuccessRateUsDIalog", play.gameSucess);

		// Both level roots start inactive and the handler starts disabled, so none of their
		// scripts start along with the menu.
		var level = manager.gamePlayManeger = Obj("Level", null, false);
		var handler = manager.levelhandlers = level.AddComponent<levelHandler>();
		handler.enabled = false;
		handler.timer = play.timer;
		handler.GameOn = play.gameOn;
		handler.parentObject = play.parentObject;
		handler.genratePoint = Obj("PlayerPoint", level).transform;
		// Four player cars, Car1 to Car4, at indexes 0 to 3, matching GunItems and
		// Global.currentCar.
		handler.objectToGenrate = Enumerable.Range(1, 4).Select(i => Prefab("Car" + i, "Player")).ToArray();
		handler.enemyCar1 = Prefab("Enemy1", "AI");
		handler.enemyCar2 = Prefab("Enemy2", "AI");
		handler.enemyCarPos1 = Obj("EnemyPoint1", level).transform;
		handler.enemyCarPos2 = Obj("EnemyPoint2", level).transform;
		handler.enemyCarPos3 = Obj("EnemyPoint3", level).transform;

		// Level 1 has a finish line and signs, levels 2, 3 and from 5 a lap zone and a finish line
		// that rivals race for, level 4 a lap counter and a showroom car.
		var track = Obj("Track1", level, false);
		Zone(track, "Finish").isSucess = true;
		var signs = Zone(track, "Signs");
		signs.colliderControl = true;
		signs.ObjectsShow = new[] { Obj("SignA", track, false) };
		signs.ObjectsHide = new[] { Obj("SignB", track) };
		handler.ObjectsShowInLevel1 = new[] { track };
		track = Obj("Track2", level, false);
		Zone(track, "LapZone").isCounter = true;
		Zone(track, "Finish").isSucess = true;
		handler.ObjectsShowInLevel2 = new[] { track };
		track = Obj("Track3", level, false);
		Obj("LapCounter", track).AddComponent<LapCounter>().lap = 2;
		var showroom = Obj("CarGenrateter", track).AddComponent<CarGenrateter>();
		showroom.genratePoint = showroom.transform;
		// The showroom shares the handler's array, so it offers the same four cars.
		showroom.objectToGenrate = handler.objectToGenrate;
		handler.ObjectsShowInLevel3 = new[] { track };

		// The walker prefab is tagged Enemy. There are two roots, each a spawn point with a single
		// walk point.
		var walkers = Obj("Walkers", level).AddComponent<GeneratePoints>();
		walkers.generateObjects = new[] { Prefab("Walker", "Enemy") };
		walkers.objectRoot = Enumerable.Range(1, 2).Select(i => new GeneratePoints.ObjectRoot {
			generatePoint = Obj("Root" + i, walkers.gameObject).transform,
			walkPoints = new[] { new GeneratePoints.WalkPoints { points = new[] { Obj("Point" + i, walkers.gameObject).transform } } }
		}).ToArray();
	}
}
