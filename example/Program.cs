// The start: does the engine's part and no more. It builds the scenes in code, with the values a
// scene would hold, runs frames, passes the typed commands in as input and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Builds each scene from code through Register and turns typed lines into input. Run applies one
/// command and usually one frame. Frame reports a scene change, and Show lists what is visible.
/// </summary>
public static class Program
{
	/// <summary>
	/// Root of the UI, made by Common. Menu, Game and Lab parent their UI to it, so each scene
	/// builder calls Common before anything else.
	/// </summary>
	static Transform canvas;
	/// <summary>
	/// Static so that the tutorial's Play lambda, built before menu is assigned, reads the field
	/// when clicked rather than when built.
	/// </summary>
	static MainMenu menu;

	public static void Main(string[] args)
	{
		// With --offline, code that reads Application.internetReachability sees no network; any
		// other argument is ignored.
		Application.internetReachability = args.Contains("--offline") ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		// A fixed seed makes the Random.Range draws repeat, so the same commands print the same
		// output on every run.
		Random.InitState(1);
		Engine.Register("Menu", Menu);
		Engine.Register("Game", Game);
		Engine.Register("Testing", Testing);
		// Queues the menu and runs a frame. Frame then prints "Scene: Menu" and steps once more,
		// so the menu's behaviours have had Awake, Start and one Update before the first typed
		// line.
		Run("load Menu");
		// Reads lines until Application.Quit has set quit or the input runs out.
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		// Words are split on single spaces, so an empty line gives an empty command and falls to
		// the unknown case.
		var w = line.Split(' ');
		switch (w[0])
		{
			case "press":
				// A #n suffix picks the nth active button with that name, counted in creation
				// order. "press Confirm#2" takes index 1, and plain "press Confirm" takes the
				// first. Past the end, ElementAtOrDefault gives null and the message is printed.
				var n = w[1].Split('#');
				var button = Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name == n[0]).ElementAtOrDefault(n.Length > 1 ? int.Parse(n[1]) - 1 : 0);
				if (button == null) { Console.WriteLine("No button " + w[1]); return; }
				button.onClick.Invoke();
				break;
			// Sets the first active field with that name to the rest of the line, rejoined with
			// single spaces; if no field is found, First throws.
			case "type": Object.FindObjectsOfType<InputField>().First(f => f.gameObject.name == w[1]).text = string.Join(" ", w.Skip(2)); break;
			// Coordinates are screen pixels. Step clears the click at the end of the frame run
			// below, so it is seen in that one frame.
			case "click": Input.Click(float.Parse(w[1]), float.Parse(w[2])); break;
			// Only KeyCode names parse, here None or Escape.
			case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			// Runs one frame per Engine.step (0.05 s) up to the given seconds. The 1e-4 slack
			// keeps float drift from dropping the last frame, so "wait 1" runs 20 frames and "wait
			// 0.04" runs none. It returns, so no extra frame follows.
			case "wait": for (float t = Engine.step; t <= float.Parse(w[1]) + 1e-4f; t += Engine.step) Frame(); return;
			// Only queues the scene; it is built at the end of the frame run below.
			case "load": SceneManager.LoadScene(w[1]); break;
			// Returns without a frame, so the listing shows the state left by the last command.
			case "show": Show(); return;
			default: Console.WriteLine("Unknown command: " + line); return;
		}
		// Each input command gets exactly one frame, so the input is read during it before Step
		// clears it.
		Frame();
	}

	static void Frame()
	{
		// Step is true only when it ended by building a new scene. The extra Step gives that scene
		// its first Start and Update before the next command.
		if (!Engine.Step()) return;
		Console.WriteLine("Scene: " + Engine.scene);
		Engine.Step();
	}

	static void Show()
	{
		// Goes through active objects in creation order and prints one line for each that has
		// something to show.
		foreach (var t in Object.FindObjectsOfType<Transform>())
		{
			var g = t.gameObject;
			string s = "";
			var graphic = g.GetComponent<Graphic>();
			// A disabled Graphic adds neither text nor colour.
			if (graphic != null && graphic.enabled)
			{
				// Multi-line text prints on one line, with its line breaks shown as ", ".
				if (graphic is Text text) s += " \"" + text.text.Trim().Replace("\n", ", ") + "\"";
				var image = graphic as Image;
				if (image != null) s += $" image {image.sprite?.name} fill {image.fillAmount:0.##}";
				// Color prints a name only for red and green. White gives an empty string, and the
				// double space it leaves is removed below.
				s += " " + graphic.color + (graphic.color.a < 1 ? $" alpha {graphic.color.a:0.##}" : "");
			}
			var sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null) s += " sprite " + sprite.sprite.name;
			var field = g.GetComponent<InputField>();
			if (field != null) s += $" field \"{field.text}\"";
			// Objects with nothing to show, such as bare panels and the Canvas, are skipped.
			if (s == "") continue;
			if (g.GetComponent<Button>() != null) s += " [button]";
			if (t.localScale.x != 1) s += $" scale {t.localScale.x:0.##}";
			if (t.eulerAngles.z != 0) s += $" turned {t.eulerAngles.z:0}";
			// UI positions are already in screen pixels, while world ones go through the camera.
			// With the camera at the origin, size 5 and a 1280x720 screen, one world unit is 72
			// pixels, so the player's lab at (-7, 0) prints at (136, 360).
			var p = t is RectTransform ? t.position : Camera.main.WorldToScreenPoint(t.position);
			Console.WriteLine($"{g.name}:{s.Replace("  ", " ").TrimEnd()} at ({p.x:0}, {p.y:0})");
		}
	}

	static GameObject Obj(string name, Transform parent = null, bool ui = false)
	{
		var g = new GameObject(name, ui);
		g.transform.SetParent(parent);
		// UI objects stack in a column at x 640. A root sits at y 680, and a new object under a
		// parent goes 30 lower for each object now below that parent, counting itself and
		// grandchildren. So the first child lands at 650 and the next at 620, wherever the parent
		// is.
		if (ui) g.transform.position = new Vector3(640, 680 - 30 * (parent == null ? 0 : parent.GetComponentsInChildren<Transform>(true).Length - 1));
		return g;
	}

	static T Add<T>(string name, Transform parent = null, bool ui = false) where T : Component, new()
	{
		return Obj(name, parent, ui).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var t = Add<Text>(name, parent, true);
		t.text = text;
		return t;
	}

	static Image Img(string name, Transform parent, string sprite = null)
	{
		var i = Add<Image>(name, parent, true);
		if (sprite != null) i.sprite = new Sprite(sprite);
		return i;
	}

	static Button Btn(string name, Transform parent, Action click = null)
	{
		// A button is an Image with no sprite plus a Button, so Show prints it with "image" and
		// "[button]".
		var b = Img(name, parent).gameObject.AddComponent<Button>();
		if (click != null) b.onClick.AddListener(click);
		return b;
	}

	static GameObject Window(string name, Transform parent, bool active = true)
	{
		var g = Obj(name, parent, true);
		// An inactive window, and everything under it, stays out of press, type and Show until
		// something activates it.
		g.SetActive(active);
		return g;
	}

	static MonsterManager Common()
	{
		Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
		Add<AudioSource>("SoundPlayer").gameObject.AddComponent<SoundPlayer>();
		canvas = Obj("Canvas", null, true).transform;
		canvas.position = Vector3.zero;
		string[] names = { "Slime", "Beast", "Titan" };
		var manager = Add<MonsterManager>("MonsterManager");
		manager.monsters = new MonsterInfo[3];
		for (int i = 0; i < 3; i++)
		{
			var prefab = Add<Monster>(names[i]);
			prefab.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(names[i].ToLower());
			// Per kind: health 6, 12, 24; damage 2, 3, 4; speed 1.5, 1.25, 1.
			prefab.health = 6 << i;
			prefab.damage = 2 + i;
			prefab.speed = 1.5f - 0.25f * i;
			// DNA cost is 10, 20, 40 and fusion cost 0, 3, 6. Only Slime and Beast start unlocked
			// and only Slime bought; MonsterManager.Awake replaces these defaults with any saved
			// flags. Engine.Prefab takes the monster out of the scene so it serves only as a
			// template.
			manager.monsters[i] = new MonsterInfo { name = names[i], icon = new Sprite(names[i].ToLower()), prefab = Engine.Prefab(prefab),
				type = i, DNACost = 10 << i, fusionCost = 3 * i, unlocked = i < 2, hasBough = i == 0 };
		}
		return manager;
	}

	static void Menu()
	{
		var manager = Common();
		Add<AdsManager>("AdsManager");
		Add<AppUsers>("AppUsers");

		var tutorial = Window("TutorialPanel", canvas);
		var lab = Add<Laboratory>("Laboratory", tutorial.transform, true);
		// One lab button per monster, in manager order. Its icon is its own Image and its label a
		// child Text, both of which MonsterLabButton.Setup fills.
		lab.buttons = manager.monsters.Select(info =>
		{
			var b = Btn("Lab" + info.name, lab.transform).gameObject.AddComponent<MonsterLabButton>();
			b.monsterInfo = info;
			b.icon = b.GetComponent<Image>();
			b.label = Label(info.name + "Label", b.transform);
			return b;
		}).ToArray();
		lab.preview = Add<MonsterPreview>("Preview", lab.transform, true);
		lab.preview.icon = Img("PreviewIcon", lab.preview.transform);
		lab.preview.nameText = Label("PreviewName", lab.preview.transform);
		lab.buyButton = Btn("BuyMonster", lab.transform);
		lab.fusionBar = Img("LabFusionBar", lab.transform, "bar");
		lab.selectedColor = Color.green;
		lab.unselectColor = Color.white;
		lab.select = new AudioClip("select");
		lab.error = new AudioClip("error");
		lab.buy = new AudioClip("buy");
		// Goes through the static menu field, since menu is only created below.
		Btn("Play", tutorial.transform, () => menu.PlayButton());

		menu = Add<MainMenu>("MainMenu");
		menu.login = menu.tutorial = menu.requireInternet = true;
		menu.initPanel = Window("InitPanel", canvas);
		menu.notify = Label("Notify", menu.initPanel.transform);
		menu.confirmButton = Btn("Confirm", menu.initPanel.transform, menu.BackButton).gameObject;
		menu.tutorialPanel = tutorial;
		menu.mainPanel = Window("MainPanel", canvas);
		Btn("Play", menu.mainPanel.transform, menu.PlayButton);
		Btn("Settings", menu.mainPanel.transform, menu.SettingsButton);
		Btn("Achievements", menu.mainPanel.transform, menu.AchievementsButton);
		var openShop = Btn("Shop", menu.mainPanel.transform);
		Btn("Back", menu.mainPanel.transform, menu.BackButton);
		menu.settingsPanel = Window("SettingsPanel", canvas);
		menu.levelsPanel = Window("LevelsPanel", canvas);
		for (int i = 1; i <= 6; i++)
		{
			// A copy per pass, so each lambda keeps its own level, 1 to 6. Capturing i would make
			// every button load level 7.
			int level = i;
			Btn("Level" + i, menu.levelsPanel.transform, () => menu.LoadLevel(level));
		}
		menu.exitPanel = Window("ExitPanel", canvas);
		Btn("Quit", menu.exitPanel.transform, menu.ExitButton);
		menu.loadingPanel = Window("LoadingPanel", canvas, false);
		Label("Loading", menu.loadingPanel.transform, "Loading...");
		menu.socialPanel = Window("SocialPanel", canvas, false);
		Btn("Facebook", menu.socialPanel.transform, menu.FBButton_OnClick);
		Btn("Email", menu.socialPanel.transform, menu.EmailButton_OnClick);
		menu.emailPanel = Window("EmailPanel", canvas, false);
		menu.emailInputField = Add<InputField>("EmailField", menu.emailPanel.transform, true);
		Btn("Confirm", menu.emailPanel.transform, menu.ConfirmEmailButton_OnClick);
		// Each of these five panels gets its own Back button, so with several shown, press Back#n
		// picks among them.
		foreach (var panel in new[] { menu.settingsPanel, menu.levelsPanel, menu.exitPanel, menu.socialPanel, menu.emailPanel })
			Btn("Back", panel.transform, menu.BackButton);

		var shop = Add<Shop>("Shop", canvas, true);
		shop.shopWindow = Window("ShopWindow", shop.transform, false);
		shop.container = (RectTransform)Obj("Items", shop.shopWindow.transform, true).transform;
		shop.goldText = Label("Gold", shop.shopWindow.transform);
		Btn("CloseShop", shop.shopWindow.transform, shop.ShowShopWindow);
		openShop.onClick.AddListener(shop.ShowShopWindow);
		shop.success = new AudioClip("success");
		shop.error = new AudioClip("error");
		// The item template is built as a root and then taken out of the scene by Engine.Prefab.
		// Its fields point at its own children, which Instantiate redirects to each copy's
		// children.
		var button = Add<ShopButton>("ShopItem", null, true);
		button.icon = Img("Icon", button.transform);
		button.description = Label("Description", button.transform);
		button.costText = Label("Cost", button.transform);
		button.buyButton = Btn("Buy", button.transform);
		button.buttonIcon = button.buyButton.GetComponent<Image>();
		button.goldButton = new Sprite("gold");
		button.adsButton = new Sprite("ads");
		button.inappButton = new Sprite("inapp");
		shop.buttonPrefab = Engine.Prefab(button);
		// The ADS item sets no cost, so its cost is 0. The titan item has maxCount 1 and monsterID
		// 2, the Titan's index.
		shop.items = new[]
		{
			new ShopItem { id = "fusion", description = "5 fusion", cost = 30, paymentType = ShopItemPaymentType.GOLD, type = ShopItemType.FUSION, count = 5 },
			new ShopItem { id = "titan", description = "Titan", cost = 50, paymentType = ShopItemPaymentType.GOLD, type = ShopItemType.MONSTER, count = 1, maxCount = 1, monsterID = 2 },
			new ShopItem { id = "gold", description = "20 gold", paymentType = ShopItemPaymentType.ADS, type = ShopItemType.GOLD, count = 20 },
			new ShopItem { id = "gold100", description = "100 gold", cost = 1, paymentType = ShopItemPaymentType.INAPP, type = ShopItemType.GOLD, count = 100 },
		};

		var achievements = Add<AchievementsUI>("AchievementsUI", canvas, true);
		achievements.profileWindow = Window("ProfileWindow", achievements.transform, false);
		achievements.goldText = Label("ProfileGold", achievements.profileWindow.transform);
		achievements.progressText = Label("Progress", achievements.profileWindow.transform);
		Btn("CloseProfile", achievements.profileWindow.transform, achievements.ShowProfileWindow);
	}

	static Laborant Lab(string name, float x)
	{
		var lab = Add<Laborant>(name + "Lab");
		lab.transform.position = new Vector3(x, 0);
		lab.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("lab");
		lab.maxSubstance = 10;
		lab.maxDNA = 100;
		lab.self = lab;
		lab.spawnArea = Add<BoxCollider2D>(name + "Spawn");
		// The spawn area sits at 0.6 of the lab's x. The player's area spans world x -5.7 to -2.7
		// and y -4 to 4, about screen x 230 to 446 and y 72 to 648.
		lab.spawnArea.transform.position = new Vector3(x * 0.6f, 0);
		lab.spawnArea.size = new Vector2(3, 8);
		lab.spawnArea.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite("spawn area 3x8");
		lab.overlayIcon = Img(name + "Hit", canvas);
		lab.overlayIcon.color = Color.red;
		return lab;
	}

	static Bonus BonusPrefab(string name, Bonus.BonusType type)
	{
		var bonus = Add<Bonus>(name);
		bonus.type = type;
		bonus.gameObject.tag = "Bonus";
		bonus.collectSound = new AudioClip("collect");
		bonus.gameObject.AddComponent<BoxCollider2D>();
		bonus.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(name.ToLower());
		Add<ParticleSystem>("Particles", bonus.transform);
		return Engine.Prefab(bonus);
	}

	static void Game()
	{
		var manager = Common();
		var background = Add<SpriteRenderer>("Background");
		background.sprite = new Sprite("background 4x3", 4, 3);
		background.gameObject.AddComponent<AutoStretchSprite>();
		// Each lab targets the other. The rival's team 1 makes its monsters count as kills when
		// they die, since Monster.Hit counts only team 0 deaths as lost.
		Laborant player = Lab("Player", -7), rival = Lab("Rival", 7);
		player.opponent = rival;
		rival.opponent = player;
		rival.team = 1;
		player.gameObject.AddComponent<LaborantUserControl>();
		rival.gameObject.AddComponent<LaborantAI>().awalableMonstersCount = 3;

		var ui = Add<GameUI>("GameUI", canvas, true);
		ui.lab1 = player;
		ui.lab2 = rival;
		ui.substanceBar1 = Img("PlayerSubstance", ui.transform, "bar");
		ui.substanceBar2 = Img("RivalSubstance", ui.transform, "bar");
		ui.DNABar = Img("DNABar", ui.transform, "bar");
		ui.FusionBar = Img("FusionBar", ui.transform, "bar");

		var selector = Add<MonsterSelector>("MonsterSelector", canvas, true);
		selector.buttons = manager.monsters.Select(info => Btn("Select" + info.name, selector.transform)).ToArray();

		var spawner = Add<BonusSpawner>("BonusSpawner");
		spawner.dna = BonusPrefab("DNA", Bonus.BonusType.DNA);
		spawner.fusion = BonusPrefab("Fusion", Bonus.BonusType.FUSION);
		// The notice label is built without a parent and made a template that NotifySpawner
		// copies.
		Add<NotifySpawner>("NotifySpawner").prefab = Engine.Prefab(Label("Notice", null));

		var game = Add<GameController>("GameController");
		game.player = player;
		game.notify = Label("Notify", canvas, "Tap your spawn area to start").gameObject;
		game.levelText = Label("LevelText", canvas);
		var gameMenu = Add<GameMenu>("GameMenu", canvas, true);
		var end = gameMenu.endWindow = Window("EndWindow", gameMenu.transform, false);
		gameMenu.title = Label("Title", end.transform);
		game.kMonsters = Label("Killed", end.transform);
		game.lMonsters = Label("Lost", end.transform);
		game.cDNA = Label("CollectedDNA", end.transform);
		game.cFusion = Label("CollectedFusion", end.transform);
		game.gTime = Label("Time", end.transform);
		gameMenu.replayButton = Btn("Replay", end.transform, gameMenu.ReplayButton).gameObject;
		Btn("Menu", end.transform, gameMenu.MenuButton);
	}

	static void Testing()
	{
		Common();
		Add<SpriteRenderer>("Sphere1").sprite = new Sprite("sphere");
		Add<TestingRigidbodyCS>("TestingRigidbodyCS");
	}
}
