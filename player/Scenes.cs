// The host's part that Unity's scene files play: builds MainScene and GameScene in code (the
// scene files are not written), wires every [SerializeField] the scripts read, and registers
// both scenes with the stand-in engine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Register() {
		// Player.LoadScene runs the builder stored under the name it is given, so a name that is
		// missing here makes that dictionary lookup throw.
		Player.scenes["MainScene"] = MainScene;
		Player.scenes["GameScene"] = GameScene;
	}

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true, bool ui = true) {
		var o = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		o.tag = tag;
		// activeSelf is set as a field rather than through SetActive, so no Awake or OnEnable runs
		// during the build. Once the builder returns, Player.LoadScene enables each new active
		// root, and Enable walks down through its active children.
		o.activeSelf = active;
		o.transform.SetParent(parent?.transform);
		return o;
	}

	static Sprite Art(string path) => (Sprite)Resources.Load(path, typeof(Sprite));

	static GameObject Img(string name, GameObject parent = null, string tag = "Untagged", bool active = true, string sprite = null) {
		var o = Make(name, parent, tag, active);
		o.AddComponent<Image>().sprite = sprite == null ? null : Art(sprite);
		return o;
	}

	static Text Txt(string name, GameObject parent = null, string text = "") {
		var t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A button as the scripts take it: its image, the button, its animation and click sound.
	static T Btn<T>(string name, GameObject parent, string tag, bool active = true) where T : Component, new() {
		// A button script branches on the tag; BoardButtonsScript.DelayMethod, for example, checks
		// tags 1 to 4. The script is added last and returned so that the caller can wire its
		// fields.
		var o = Img(name, parent, tag, active);
		o.AddComponent<Button>();
		o.AddComponent<Animator>();
		o.AddComponent<AudioSource>();
		return o.AddComponent<T>();
	}

	static T Wire<T>(T script, params (string field, object value)[] fields) {
		// Each pair names a private field, which Player.Set sets by reflection; a misspelt name
		// finds no field and throws while the scene is being built.
		foreach (var f in fields) Player.Set(script, f.field, f.value);
		return script;
	}

	// Prefabs stay out of the scene until they are instantiated.
	static GameObject Prefab(GameObject o) {
		// Once it is out of Player.objects, the object is never enabled, updated, found by Find or
		// listed by look; copies made by Object.Instantiate do join the list.
		Player.objects.Remove(o);
		return o;
	}

	static void MainScene() {
		var loadingScreen = Make("LoadingScreen");
		loadingScreen.AddComponent<AudioSource>();
		Wire(loadingScreen.AddComponent<LoadingScreen>(), ("Loading", Img("Loading", loadingScreen, active: false)));

		var choose = Img("ChooseLevelsBoard", sprite: "location/loc_fon");
		var levels = Make("LevelsBoard", active: false);
		var popUp = Img("PopUp", active: false);
		// PopUpBack shares tag 11 with Back on LevelsBoard, but its LevelsBoard field holds the
		// pop-up itself rather than the level board.
		Wire(Btn<LevelButtonsScript>("PopUpBack", popUp, "11"), ("LevelsBoard", popUp), ("ChooseLevelsBoard", choose));
		// Beach, City and Country take tags 1 to 3, and Mode2 and Mode3 take 5 and 6; More, which
		// is not in this array, takes 4.
		var areas = new[] { ("Beach", "1"), ("City", "2"), ("Country", "3"), ("Mode2", "5"), ("Mode3", "6") }
			.Select(a => Wire(Btn<LevelsButtonsScript>(a.Item1, choose, a.Item2), ("LevelsBoard", levels), ("ChooseLevelsBoard", choose), ("PopUp", popUp)).gameObject).ToArray();
		Wire(Btn<LevelsButtonsScript>("More", choose, "4"), ("LevelsBoard", levels), ("ChooseLevelsBoard", choose), ("PopUp", popUp));
		var hints = new[] { Img("Hint1", choose), Img("Hint2", choose, active: false) };
		// Buttons gets six objects in this order: City, Country, Mode2, Mode3, Hint1, Hint2. Beach
		// is left out of it and goes to But1, as its Image alone.
		Wire(choose.AddComponent<LevelsScript>(), ("Buttons", areas.Skip(1).Concat(hints).ToArray()), ("But1", areas[0].GetComponent<Image>()));

		var title = Img("Title", levels).GetComponent<Image>();
		var decor = "ABC".Select(c => Enumerable.Range(1, 5).Select(i => Img("Decor" + c + i, levels)).ToArray()).ToArray();
		var locks = new List<GameObject>();
		var buttons = new List<Button>();
		for (int i = 1; i <= 10; i++) {
			var level = Btn<LevelButtonsScript>("Level" + i, levels, i.ToString());
			Wire(level, ("LevelsBoard", levels), ("ChooseLevelsBoard", choose), ("Stars", Enumerable.Range(1, 3).Select(s => Img("Star" + s, level.gameObject, active: false)).ToArray()));
			// Level1 gets no lock, and its button stays out of LevelButtons, so Locks[k] and
			// LevelButtons[k] both belong to Level k+2; for example, Locks[0] sits on Level2.
			if (i > 1) {
				locks.Add(Img("Lock", level.gameObject));
				buttons.Add(level.GetComponent<Button>());
			}
		}
		Wire(Btn<LevelButtonsScript>("Back", levels, "11"), ("LevelsBoard", levels), ("ChooseLevelsBoard", choose));
		Wire(levels.AddComponent<LevelBoardScript>(), ("Title", title), ("AddIng1", decor[0]), ("AddIng2", decor[1]), ("AddIng3", decor[2]), ("Locks", locks.ToArray()), ("LevelButtons", buttons.ToArray()));
	}

	static void GameScene() {
		var gs = Make("GameScene", ui: false);
		gs.AddComponent<AudioSource>();
		var camera = Make("MainCamera", ui: false).AddComponent<Camera>();
		Make("AdsController", ui: false).AddComponent<AdsController>();
		var fon = Make("Fon", ui: false).AddComponent<SpriteRenderer>();

		var menuBoard = Img("MenuBoard");
		var menu = Img("Menu", menuBoard);
		// MenuScript slides the card back to x = -400 and in to x = 0, so the card starts where
		// MoveMenu leaves it.
		menu.transform.localPosition = new Vector3(-400, 0, 0);
		var arrow = Img("Arrow", menuBoard, active: false);
		var clockBoard = Img("ClockBoard");
		var clock = Txt("Clock", clockBoard).gameObject;
		clock.AddComponent<ClockScript>();
		var money = Txt("Money", text: "0");
		var plate = Make("Plate", active: false, ui: false);
		var errorSound = Make("ErrorSound", ui: false).AddComponent<AudioSource>();

		// Twenty ingredient buttons, Ingr1 to Ingr20 with tags 1 to 20, start inactive, and so do
		// the twenty Lock images made next.
		var open = Enumerable.Range(1, 20).Select(i => Btn<ButtonsScript>("Ingr" + i, null, i.ToString(), false)).ToList();
		var lockButtons = Enumerable.Range(1, 20).Select(i => Img("Lock" + i, active: false)).ToArray();
		// The five control buttons take tag 21 plus their index: Exit 21, Music 22, Achievements
		// 23, PauseButton 24, Clear 25.
		open.AddRange(new[] { "Exit", "Music", "Achievements", "PauseButton", "Clear" }.Select((n, i) => Btn<ButtonsScript>(n, null, (21 + i).ToString())));

		var levelGoal = Img("LevelGoal");
		levelGoal.transform.localPosition = new Vector3(0, 400, 0);
		Wire(levelGoal.AddComponent<LevelGoalScript>(), ("LevText", Txt("LevelText", levelGoal)), ("GoalText", Txt("GoalText", levelGoal)));

		var rateBoard = Img("RateBoard", active: false);
		var newIngrBoard = Img("NewIngrBoard", active: false);
		Wire(newIngrBoard.AddComponent<NewIngrScript>(), ("Ingr", Img("NewIngr", newIngrBoard).GetComponent<Image>()));
		var starBoard1 = Img("StarBoard1", active: false);
		var stars = Enumerable.Range(1, 3).Select(s => Img("Star" + s, starBoard1, active: false)).ToArray();
		Wire(starBoard1.AddComponent<StarBoardScript>(), ("Stars", stars), ("Result", Txt("Result", starBoard1)), ("GS", gs));
		var starBoard2 = Img("StarBoard2", active: false);
		// StarBoard2 gets no Stars; StarBoardScript reads Stars only when GameScene.mode is 1,
		// after its early return for the other modes.
		Wire(starBoard2.AddComponent<StarBoardScript>(), ("Result", Txt("Result", starBoard2)), ("GS", gs));
		var pause = Img("Pause", active: false);

		var achiWindow = Img("AchiWindow", active: false);
		Wire(achiWindow.AddComponent<AchiWindowScript>(), ("Descr", Txt("AchiText", achiWindow)), ("Box", Img("AchiBox", achiWindow).GetComponent<Image>()));
		var achiBoard = Img("AchiBoard", active: false);
		var slots = Enumerable.Range(1, 8).Select(i => Img("Slot" + i, achiBoard)).ToArray();
		// All four arrays have one entry per slot in the same order, so index k in Smokes, Descr,
		// Progress and Blocks always points into Slot k+1.
		Wire(achiBoard.AddComponent<AchiBoardScript>(),
			("Smokes", slots.Select(s => Img("Smoke", s)).ToArray()),
			("Descr", slots.Select(s => Txt("Descr", s)).ToArray()),
			("Progress", slots.Select(s => Img("Progress", s).GetComponent<RectTransform>()).ToArray()),
			("Blocks", slots.Select(s => Img("Block", s).GetComponent<Image>()).ToArray()));
		for (int i = 1; i <= 7; i++) {
			Wire(Btn<AchiButtonsScript>(i == 7 ? "AchiClose" : "Tab" + i, achiBoard, i.ToString()), ("AchiBoard", achiBoard), ("GS", gs));
		}
		var windowButtons = new[] { Btn<AchiWindowButtonsScript>("AchiOpen", achiWindow, "1"), Btn<AchiWindowButtonsScript>("AchiResume", achiWindow, "2") };
		foreach (var b in windowButtons) Wire(b, ("AchiBoard", achiBoard), ("AchiWindow", achiWindow), ("GS", gs));
		// The pause board's Resume button reuses tag 2, with the pause board in its AchiWindow
		// field and AchiBoard left unset.
		Wire(Btn<AchiWindowButtonsScript>("Resume", pause, "2"), ("AchiWindow", pause), ("GS", gs));
		// These tags follow BoardButtonsScript.DelayMethod: ToMenu (1) loads MainScene, Rate (2)
		// and Later (3) close the rate board and send StartAfterRate, and NewIngrOk (4) closes its
		// board and sends ShowStarBoard.
		foreach (var (name, board, tag) in new[] { ("Rate", rateBoard, "2"), ("Later", rateBoard, "3"), ("NewIngrOk", newIngrBoard, "4"), ("ToMenu", starBoard1, "1"), ("ToMenu", starBoard2, "1") }) {
			Wire(Btn<BoardButtonsScript>(name, board, tag), ("GS", gs), ("Board", board));
		}
		// All 25 ButtonsScripts share one set of fields, and only the first 20 also go to
		// GameScene as OpenButtons.
		foreach (var b in open) Wire(b, ("GS", gs), ("Clock", clock), ("AchiBoard", achiBoard), ("Pause", pause), ("ErrorSound", errorSound));
		Wire(menu.AddComponent<MenuScript>(), ("GS", gs), ("Arrow", arrow));
		// The plate starts inactive, and Player runs only objects that are active in the
		// hierarchy, so PlateScript's Start and Update wait until the plate is switched on.
		plate.AddComponent<PlateScript>();

		// Boy takes tag 1 and Girl takes tag 2; the art path uses the lower-cased name, as in
		// game_scene/customers/boy.
		var customers = new[] { "Boy", "Girl" }.Select((n, i) => Prefab(Make(n, tag: (i + 1).ToString(), ui: false))).ToArray();
		foreach (var c in customers) {
			c.AddComponent<SpriteRenderer>().sprite = Art("game_scene/customers/" + c.name.ToLower());
			c.AddComponent<BoyScript>();
		}
		var menuIngr = Enumerable.Range(1, 20).Select(i => Prefab(Img("MenuIngr" + i, tag: i.ToString(), sprite: "game_scene/menu_ingr/ingr" + i))).ToArray();
		var gameIngr = Enumerable.Range(1, 20).Select(i => {
			var o = Prefab(Make("GameIngr" + i, tag: i.ToString(), ui: false));
			o.AddComponent<SpriteRenderer>().sprite = Art("game_scene/game_ingr/ingr" + i);
			return o;
		}).ToArray();

		// GameScene is added last, once every object it names exists. The Clock object fills both
		// Clock and MyTimer, and Boards holds MenuBoard and then ClockBoard.
		Wire(gs.AddComponent<GameScene>(), ("MainCamera", camera), ("Clock", clock), ("Plate", plate), ("MoneyText", money),
			("RateBoard", rateBoard), ("NewIngrBoard", newIngrBoard), ("MenuIngr", menuIngr), ("GameIngr", gameIngr),
			("LockButtons", lockButtons), ("OpenButtons", open.Take(20).Select(b => b.gameObject).ToArray()), ("Boards", new[] { menuBoard, clockBoard }),
			("Customers", customers), ("Fon", fon), ("LevelGoal", levelGoal), ("AchiWindow", achiWindow), ("ErrorSound", errorSound),
			("Menu", menu.GetComponent<RectTransform>()), ("Arrow", arrow), ("StarBoard1", starBoard1), ("StarBoard2", starBoard2),
			("MyTimer", clock), ("Pause", pause));
	}
}
