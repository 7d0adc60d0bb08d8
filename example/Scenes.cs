// The game's scenes, built in code with the Inspector values the scripts read (no scene files are
// written). Scene 0: the loading screen. Scene 1: the game. Scene 2: the explosion test. Prefabs are
// blank placeholders with the components and fields the code reads; there is no art.
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// Builds the game's three scenes in code: each index is registered with Host together with a
/// builder, and every builder first empties Build's prefab map and panel list, then adds a camera
/// and creates the objects, components and prefabs with the Build helpers. Each builder sets the
/// Inspector fields the scripts read, either in the callback that Add runs as soon as the component
/// is added, or just after Prefab returns. Prefab wires every still-null public field of a game
/// script with a blank child, so values set after Prefab replace those placeholders. The game scene
/// builds its prefab pools first, then the singletons, the screens, the stage, the shop, the bar
/// and the settings screens; Interface comes last because it refers to panels made earlier.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		// The index given to --scene selects one of these builders; 0 is the default.
		Host.RegisterScene(0, Loading);
		Host.RegisterScene(1, Game);
		Host.RegisterScene(2, ExplosionTest);
	}

	static void Camera()
	{
		// Main Camera sits at z -100, in front of everything else, which is placed at z from -5 to
		// 60.
		var cam = Obj("Main Camera", null, 0, 0, -100);
		// The MainCamera tag is what Camera.main looks for, and the click command turns positions
		// into screen points through Camera.main.
		cam.tag = "MainCamera";
		// The full type name is needed here because this class's own Camera method hides the bare
		// name.
		Add<UnityEngine.Camera>(cam);
	}

	static void Loading()
	{
		// Clears prefabs and Panels so that Get and look see only this scene's objects.
		Clear();
		Camera();
		var login = Obj("LoginScreen");
		Add<LoginScreen>(login, l =>
		{
			// fillAmount 0 makes the bar start empty.
			l.LoadingBar = Add<UISprite>(Obj("LoadingBar", login), s => s.fillAmount = 0);
			l.HintLabel = Label("HintLabel", login);
		});
	}

	static void ExplosionTest()
	{
		Clear();
		Camera();
		var ground = Obj("Ground", null, 0, 0, 0);
		// A 178 by 100 box of depth 1 at the origin gives the trash objects something to land on.
		Box(ground, 178, 100, 1);
		// The Explosion prefab is wired by Prefab, then handed to Test as the object it copies.
		var boom = Prefab("Explosion", null, typeof(Effect));
		Add<Test>(Obj("Test"), t => t.Explosion = boom);
		for (int i = 0; i < 5; i++)
		{
			// x = -40 + i * 20 places the five trash objects at -40, -20, 0, 20 and 40, all at y
			// -10.
			var trash = Obj("Trash" + i, null, -40 + i * 20, -10, 0);
			trash.tag = "trash";
			Box(trash, 5, 5);
			Add<Rigidbody>(trash);
		}
		var crystal = Prefab("RedCrystal");
		var box = Obj("MagicBox", null, 60, -30, 0);
		Box(box, 10, 10);
		// MagicBox holds the component-less RedCrystal prefab from the line above.
		Add<MagicBox>(box, m => m.RedCrystal = crystal);
	}

	static GameObject SoundPrefab(string name)
	{
		var g = Prefab(name, null, typeof(AudioSource), typeof(Sound));
		// This is set after Prefab's wiring, so it replaces whatever default the Sound component
		// had.
		g.GetComponent<Sound>().time_destroy = 2;
		return g;
	}

	static GameObject EffectPrefab(string name) { return Prefab(name, null, typeof(Effect)); }

	static GameObject Enemy(int id)
	{
		// Each enemy prefab is tagged "ship" and has an 8 by 8 box.
		var e = Prefab("Enemy" + id, "ship", typeof(Enemy));
		Box(e, 8, 8);
		var en = e.GetComponent<Enemy>();
		en.ID = id;
		// Speed and health grow with the id; for example id 1 gives Speed 1.1 and MaxHealth 80,
		// and id 8 gives Speed 1.8 and MaxHealth 220.
		en.Speed = 1 + id * 0.1f;
		en.MaxHealth = 60 + id * 20;
		en.Direction = new Vector2(-1, 1);
		en.Modifier = 0.5f;
		// Inside this method the bare name Enemy means the method itself, so global:: is needed to
		// reach the type; id % 3 picks the path, so ids 3 and 6 fly Diagonal, 1, 4 and 7 fly Line,
		// and 2, 5 and 8 fly Sin.
		en.MovementType = id % 3 == 0 ? global::Enemy.TrajectoryType.Diagonal : id % 3 == 1 ? global::Enemy.TrajectoryType.Line : global::Enemy.TrajectoryType.Sin;
		en.DiagonalSize = new float[] { -40, 40 };
		en.ShipParts = new List<GameObject>();
		return e;
	}

	static void Game()
	{
		Clear();
		Camera();
		// Read once, when the scene is built; GameController gets this value below, and
		// SimulateMobile is set to its opposite.
		bool mobile = Application.isMobilePlatform;

		// ---- prefabs that ObjectStorage hands out by name ----
		var storage = new List<GameObject>();
		foreach (var n in new[] { "SimpleBullet", "ufo_bullet", "FlashBullet", "SnowBullet", "flappy3d" })
		{
			// Each bullet prefab is tagged "bullet" and has a 2 by 2 box.
			var b = Prefab(n, "bullet", typeof(Bullet));
			Box(b, 2, 2);
			storage.Add(b);
		}
		foreach (var n in new[] { "ice_missile", "flappymissile", "boss_missile" })
		{
			// Only boss_missile is tagged "boss" and given MissileType.boss; the other two are
			// tagged "bomb" and keep the component's default type.
			var m = Prefab(n, n == "boss_missile" ? "boss" : "bomb", typeof(Missile));
			Box(m, 3, 3);
			m.GetComponent<Missile>().Speed = 2;
			if (n == "boss_missile") m.GetComponent<Missile>().TypeOfMissile = MissileType.boss;
			storage.Add(m);
		}
		foreach (var n in new[] { "ExplosionE", "ExplosionM", "ExplosionA", "EndExplosion", "HealEffect", "RingEffect", "DamageFire",
			"BossDamageM", "Collapse", "aliensteal", "EnergyExplosion" })
			storage.Add(EffectPrefab(n));
		foreach (var n in new[] { "DamageText", "LevelText" })
		{
			// The bare Text here is the game's floating-text script, which has time_destroy; the
			// leaderboard further down names UnityEngine.UI.Text in full.
			var text = Prefab(n, null, typeof(GUIText), typeof(SmoothMove), typeof(Text));
			text.GetComponent<Text>().time_destroy = 2;
			storage.Add(text);
		}
		storage.Add(Prefab("ShipHP", null, typeof(UISprite)));
		foreach (var n in new[] { "crystal_0", "crystal_1", "crystal_2" }) storage.Add(Prefab(n));
		var play = Prefab("Play", null, typeof(MenuObject));
		Box(play, 8, 4);
		storage.Add(play);
		foreach (var kind in new[] { "energy", "rage", "hp" })
			storage.Add(ItemPrefab("Item_" + kind, (ItemType)System.Enum.Parse(typeof(ItemType), kind)));
		foreach (var n in new[] { "GreenCrystal", "GreenCrystalM", "Diamond" }) storage.Add(ItemPrefab(n, ItemType.crystal));
		// i = 1 gives a plain Asteroid1M, i = 2 an ice Asteroid2M and i = 3 a fire Asteroid3M;
		// below, only mine_asteroid1 is aggressive.
		for (int i = 1; i <= 3; i++) storage.Add(AsteroidPrefab("Asteroid" + i + "M", i == 2, i == 3));
		storage.Add(AsteroidPrefab("mine_asteroid1", false, false, true));
		storage.Add(AsteroidPrefab("mine_asteroid2", false, false));
		// the turrets, their rings and build buttons
		string[] turretNames = { "EnergyTurrel", "FireTurrel", "IceTurrel" };
		string[] buildNames = { "BuildEnergy", "BuildFire", "BuildIce" };
		// These three arrays line up by index t, so their lengths and order have to stay in step.
		TurretType[] turretTypes = { TurretType.energy, TurretType.fire, TurretType.freeze };
		// All three turrets share this single bullet prefab, tagged "turrel".
		var turretBullet = Prefab("TurrelBullet", "turrel", typeof(Bullet));
		Box(turretBullet, 2, 2);
		for (int t = 0; t < 3; t++)
		{
			var turret = Prefab(turretNames[t], null, typeof(Turrel));
			var tu = turret.GetComponent<Turrel>();
			tu.Type = turretTypes[t];
			tu.TurrelBullet = turretBullet;
			// Writes five models, so UpgradeModels must already hold at least five slots when
			// Turrel is added; Wire fills component and GameObject fields, not arrays.
			for (int l = 0; l < 5; l++) tu.UpgradeModels[l] = Prefab(turretNames[t] + "Model" + l);
			storage.Add(turret);
			var build = Prefab(buildNames[t], null, typeof(UpgradeButton));
			build.GetComponent<UpgradeButton>().install_button = true;
			build.GetComponent<UpgradeButton>().InstallType = turretTypes[t];
			// Price is not assigned here; it is the blank child component that Prefab's wiring
			// created for the empty field.
			build.GetComponent<UpgradeButton>().Price.text = "300";
			Box(build, 8, 8);
			storage.Add(build);
		}
		foreach (var ring in new[] { "IceRing", "HellRing" })
		{
			// IceRing is tagged "freeze" and HellRing is tagged "hell".
			var r = Prefab(ring, ring == "IceRing" ? "freeze" : "hell", typeof(IceZone));
			storage.Add(r);
		}

		// the bosses and their weapons
		var mine = Prefab("BossMine", "bomb", typeof(Missile));
		mine.GetComponent<Missile>().TypeOfMissile = MissileType.mine;
		Box(mine, 4, 4);
		var orb = Prefab("EnergyOrb", "boss", typeof(Missile));
		orb.GetComponent<Missile>().TypeOfMissile = MissileType.boss;
		Box(orb, 4, 4);
		storage.Add(mine);
		storage.Add(orb);
		string[] bossNames = { "Destroyer", "BeerBoss", "Boss3", "Boss4", "Boss5", "Boss6" };
		for (int id = 1; id <= 6; id++)
			storage.Add(BossPrefab(bossNames[id - 1], id));
		var ships = new List<GameObject>();
		foreach (var n in new[] { "Firefly", "FlappyFighter", "Nighthawk", "Ufo", "Miner" })
		{
			// ships alternates each Ship prefab with a component-less Big variant: Firefly,
			// FireflyBig, FlappyFighter, and so on.
			ships.Add(Prefab(n, null, typeof(Ship)));
			ships.Add(Prefab(n + "Big"));
		}
		var weapons = new List<GameObject>();
		var iface = new List<GameObject>();

		// ---- the singletons ----
		var trash = Obj("Trash");
		var os = Obj("ObjectStorage");
		// weapons and iface are handed over empty; Trash is the transform of the plain object
		// created just above.
		Add<ObjectStorage>(os, o => { o.Storage = storage; o.WeaponStorage = weapons; o.InterfaceStorage = iface; o.ShipStorage = ships; o.Trash = trash.transform; });

		var statsObj = Obj("StatsController");
		Add<StatsController>(statsObj, s => s.RageColor = new Color(1, 0, 0, 1));
		Add<Translation>(Obj("Translation"), t => t.BossReplics = new[] { Translation.TextType.CatEmotion1 });
		Add<AdController>(Obj("AdController"));

		var sound = Obj("SoundController");
		Add<SoundController>(sound, s =>
		{
			s.LaserList = new List<GameObject> { SoundPrefab("Laser") };
			s.ExplosionList = new List<GameObject> { SoundPrefab("Explosion") };
			s.MusicList = new List<AudioClip> { new AudioClip { name = "Track1" }, new AudioClip { name = "Track2" }, new AudioClip { name = "Track3" } };
			s.MegaKills = new List<GameObject> { SoundPrefab("DoubleKill"), SoundPrefab("TripleKill"), SoundPrefab("MegaKill") };
			s.MusicPlayer = Add<AudioSource>(Obj("MusicPlayer", sound));
			// Reflection replaces every public GameObject field of SoundController with a sound
			// prefab named after that field, even one already set; the list and AudioSource fields
			// assigned above are left as they are.
			foreach (var f in typeof(SoundController).GetFields())
				if (f.FieldType == typeof(GameObject)) f.SetValue(s, SoundPrefab(f.Name));
		});
		var stream = Obj("MusicStream");
		// Wired runs the setter before Wire, so MusicSource is kept and only the fields still null
		// get placeholders.
		Wired<MusicStream>(stream, m => m.MusicSource = Add<AudioSource>(Obj("MusicSource", stream)));

		var hintObj = Obj("HintController");
		Wired<HintController>(hintObj, h =>
		{
			h.CrystalsHintB = Add<HintPanel>(Panel("CrystalsHintB", hintObj), p => p.HintText = Label("NeedBlue", p.gameObject)).gameObject;
			h.CrystalsHintR = Add<HintPanel>(Panel("CrystalsHintR", hintObj), p => p.HintText = Label("NeedRed", p.gameObject)).gameObject;
			foreach (var n in new[] { "HeartHint", "AwesomeEmotion", "CoolEmotion", "GoodEmotion", "JackPotObject" })
				typeof(HintController).GetField(n).SetValue(h, Panel(n, hintObj));
			h.BuildHint = Label("BuildHint", hintObj);
		});

		// the hexagon matrix
		var matrix = Obj("MatrixController", null, 0, 0, 40);
		Add<Generator>(matrix);
		Add<Oscilator>(matrix);
		var hexagons = new List<GameObject>();
		for (int i = 1; i <= 6; i++)
		{
			var h = Prefab("Hexagon" + i, null, typeof(Hexagon), typeof(Renderer));
			h.GetComponent<Hexagon>().ID = i;
			var mat = new Material { name = "hex" + i };
			// The tint moves from blue towards red with i: Hexagon1 gets (0.1, 0.2, 0.9, 0.5) and
			// Hexagon6 gets (0.6, 0.2, 0.4, 0.5).
			mat.SetColor("_TintColor", new Color(0.1f * i, 0.2f, 1 - 0.1f * i, 0.5f));
			h.GetComponent<Renderer>().sharedMaterial = mat;
			hexagons.Add(h);
		}

		// ---- screens ----
		var levels = Panel("LevelsScreen", null, true);
		var gameScreen = Panel("GameScreen", null);
		var shopScreen = Panel("ShopScreen", null);
		var barScreen = Panel("BarScreen", null);

		// the level map
		var menu = Obj("LevelMenu", levels);
		var lm = Add<LevelMenu>(menu);
		lm.LevelList = new List<GameObject>();
		lm.HiddenLevels = new List<GameObject>();
		lm.PlanetList = new List<GameObject>();
		for (int p = 1; p <= 6; p++)
		{
			// px = -75 + (p - 1) * 30 spreads the six planets across x -75, -45, -15, 15, 45 and
			// 75.
			float px = -75 + (p - 1) * 30;
			var planet = Obj("Planet" + p, menu, px, 0, 0);
			var lp = Add<LevelPlanet>(planet);
			for (int s = 1; s <= 3; s++)
			{
				// Sub-levels sit at x -10, 0 and 10 relative to their planet, 5 units in front of
				// it.
				var sub = Obj("Level" + p + "-" + s, planet, (s - 2) * 10, 0, -5);
				Box(sub, 8, 8);
				Add<LevelButton>(sub);
				// Add runs this callback at once, so the current p and s are captured; Level3-2,
				// for instance, sends Level3 with value 2 to LevelMenu.
				Add<MenuObject>(sub, m => { m.Target = menu; m.message = "Level" + p; m.value = s; });
				// Sublevels must already hold three slots when LevelPlanet is added.
				lp.Sublevels[s - 1] = sub;
			}
			lm.LevelList.Add(planet);
			if (p > 1)
			{
				// Planets after the first start hidden behind a 20 by 40 box that sends OnLocked
				// to the menu.
				planet.SetActive(false);
				var hidden = Obj("Hidden" + p, menu, px, 0, -5);
				Box(hidden, 20, 40);
				Add<MenuObject>(hidden, m => { m.Target = menu; m.message = "OnLocked"; });
				lm.HiddenLevels.Add(hidden);
			}
			var globe = Obj("Globe" + p, menu, px, -35, 0);
			Box(globe, 10, 10);
			Add<EarthController>(globe);
			lm.PlanetList.Add(globe);
		}
		// The comet moves from (-80, 45, 10) to (80, 45, 10) over 4.
		Add<TweenScript>(Obj("Comet", levels, -80, 45, 10), t => { t.Target = new Vector3(80, 45, 10); t.MoveTime = 4; });
		var ifaceObj = Obj("Interface");
		// ifaceObj is still a bare object at this point; its Interface script is added near the
		// end of the method, and the button sends StartSurvival with value 0 to it.
		lm.SurvivalButton = Button("SurvivalButton", menu, 70, 40, ifaceObj, "StartSurvival").gameObject;
		lm.LockedSurvival = Obj("LockedSurvival", menu);
		lm.Message = Label("Message", menu, "").gameObject;
		lm.Message.GetComponent<UILabel>().text = "Complete the planet before !";

		// ---- the stage ----
		var playUi = Panel("PlayInterface", gameScreen, true);
		var player = Obj("Player", gameScreen, -67, 0, 0);
		player.tag = "player";
		Box(player, 8, 6);
		var pc = Add<PlayerController>(player);
		// The limits rectangle covers x from -85 to 15 and y from -45 to 45, the left part of the
		// stage where the player starts.
		Add<MovementController>(player, m => m.Limits = new Rect(-85, -45, 100, 90));
		var joy = Add<ScreenJoystick>(player, j =>
		{
			// The 100 by 100 joystick box centred at (-40, 0, 20) covers x from -90 to 10.
			j.RaycastBox = Box(Obj("JoystickArea", gameScreen, -40, 0, 20), 100, 100, 1);
			j.SkillZones = new BoxCollider[] { Box(Obj("SkillZone", playUi, 70, -45, 20), 40, 10, 1) };
		});
		pc.RaycastPlane = Obj("RaycastPlane", gameScreen, 0, 0, 30);
		Box(pc.RaycastPlane, 200, 120, 1);
		pc.SkillPanel = Obj("SkillPanel", playUi, 70, -45, 0);
		Box(pc.SkillPanel, 40, 10, 1);
		pc.ShipParts = new List<GameObject>();
		pc.TargetPrefab = Prefab("Target");
		// StartPosition is the player's own transform, not a separate marker.
		pc.StartPosition = player.transform;

		var gc = Obj("GameController");
		Add<GameController>(gc, g =>
		{
			g.isMobile = mobile;
			g.SimulateMobile = !mobile;
			g.EnemyStorage = new List<GameObject>();
			for (int i = 1; i <= 8; i++) g.EnemyStorage.Add(Enemy(i));
			g.SpaceSpheres = new List<GameObject>();
			// Indexes 0 to 19 are Sky0 to Sky19, and index 20 is RageSky.
			for (int i = 0; i < 21; i++) g.SpaceSpheres.Add(Prefab(i == 20 ? "RageSky" : "Sky" + i));
			g.PlanetList = new List<GameObject>();
			g.PlanetPrefabs = new List<GameObject>();
			g.AlienAvatars = new List<GameObject>();
			g.ShipGroups = new List<GameObject>();
			for (int p = 1; p <= 6; p++)
			{
				var cfg = Obj("PlanetConfig" + p, gc);
				Add<LevelEditor>(cfg, le =>
				{
					// The last ship type is p + 2, so planet 1 uses types {1, 2, 3} and planet 6
					// uses {1, 2, 8}, which fits the Enemy1 to Enemy8 prefabs made above.
					le.ShipTypes = new List<int> { 1, 2, p + 2 };
					le.LevelWaves = new[] { 1, 2, 3 };
					// One start-spawn value for each of a planet's three sub-levels.
					le.SubLevelsStartSpawn = new[] { 1.5f, 1.2f, 1f };
					le.SpawnMaxTime = 1.5f;
					le.AsteroidSpawnTime = 6;
					le.Stars = Add<ParticleSystem>(Obj("Stars", cfg));
				});
				g.PlanetList.Add(cfg);
				var world = Prefab("World" + p, null, typeof(EarthController));
				world.transform.localPosition = new Vector3(-80, 0, 5);
				var turn = world.GetComponent<EarthController>();
				turn.RotationAngle = new Vector3(0, 0, 1);
				turn.RotationSpeed = 0.5f;
				Box(world, 10, 100);
				g.PlanetPrefabs.Add(world);
				g.AlienAvatars.Add(Prefab("Alien" + p));
				var group = Prefab("Group" + p);
				for (int i = 0; i < 3; i++)
				{
					// Each group has three slots at x 95, the same x as SpawnLine, and at y -20, 0
					// and 20, inside SpawnLimitsY.
					var slot = Obj("Slot" + i, group, 95, -20 + i * 20, 0);
					Add<Enemy>(slot, e => { e.Modifier = 0.5f; e.MovementType = global::Enemy.TrajectoryType.Line; });
					// Slot enemies start disabled.
					slot.GetComponent<Enemy>().enabled = false;
				}
				g.ShipGroups.Add(group);
			}
			g.SpeakList = new List<GameObject> { Prefab("Speak1"), Prefab("Speak2") };
			g.HexagonsList = hexagons;
			g.TurrelArray = new List<TurrelPlace>();
			var point = Prefab("UpgradePoint", null, typeof(UpgradePoint));
			var priceTag = Prefab("PriceTag", null, typeof(UpgradeButton));
			Box(priceTag, 8, 6);
			for (int t = 1; t <= 4; t++)
			{
				// t = 1 and 2 sit at y 38 (row 0) with x -30 and 10; t = 3 and 4 sit at y -38 (row
				// 1) with the same x values.
				var place = Obj("TurrelPlace" + t, gameScreen, t % 2 == 1 ? -30 : 10, t <= 2 ? 38 : -38, 0);
				Box(place, 8, 8);
				g.TurrelArray.Add(Add<TurrelPlace>(place, tp =>
				{
					tp.ID = t;
					tp.TurrelRow = t <= 2 ? 0 : 1;
					tp.UpgradePoint = point;
					// All four places share the same UpgradePoint and PriceTag prefabs.
					tp.PriceTag = priceTag;
				}));
			}
			g.ComponentList = new List<GameObject>();
			g.ColorsList = new List<Color>();
			g.PlanetPlace = Obj("PlanetPlace", gameScreen);
			g.SpacePlace = Obj("SpacePlace", gameScreen, 0, 0, 60);
			g.AlienPlace = Obj("AlienPlace", gameScreen, 60, 35, 0);
			g.MatrixController = matrix;
			g.SpawnLine = new Vector2(95, 0);
			g.SpawnLimitsY = new[] { -40f, 40f };
			// This reads the AudioSource that the SoundController callback created earlier, so
			// that callback must run before this one.
			g.MusicPlayer = sound.GetComponent<SoundController>().MusicPlayer;
			g.IceMaterial = new Material { name = "Ice" };
			g.FireMaterial = new Material { name = "Fire" };
			g.GameOverSpeak = Prefab("GameOverSpeak");
		});

		ShopScreens(shopScreen);
		Bar(barScreen);
		Settings(levels, gc, sound);

		// ---- the interface ----
		Add<Interface>(ifaceObj, i =>
		{
			i.LevelsScreen = levels;
			i.ShopScreen = shopScreen;
			i.BarScreen = barScreen;
			i.GameScreen = gameScreen;
			i.PlayInterface = playUi;
			// Of the panels made here, only PauseButton and BuildButton start active, and both sit
			// on PlayInterface.
			i.PauseButton = Panel("PauseButton", playUi, true);
			i.PauseMenu = Panel("PauseMenu", gameScreen);
			i.LoseMenu = Panel("LoseMenu", gameScreen);
			i.ResultScreen = Panel("ResultScreen", gameScreen);
			i.ReviveMenu = Panel("ReviveMenu", gameScreen);
			i.BuildInterface = Panel("BuildInterface", gameScreen);
			i.BuildButton = Panel("BuildButton", playUi, true);
			Add<ButtonIndicator>(i.BuildButton, b => b.SpriteButton = Add<UISprite>(Obj("BuildSprite", i.BuildButton)));
			i.InventoryScreen = Panel("InventoryScreen", gameScreen);
			Add<SlideContainer>(i.InventoryScreen, c => { c.Container = new List<GameObject>(); c.shift_speed = 1; });
			var shakeSlide = Obj("ShakeSlide", i.InventoryScreen, 0, 0, -5);
			Box(shakeSlide, 170, 40, 1);
			// Slides on this 170 by 40 box send OnSlide to the InventoryScreen object.
			Add<SlideInput>(shakeSlide, si => { si.Receiver = i.InventoryScreen; si.Method = "OnSlide"; si.SlideDirection = SlideInput.Direction.horizontal; });
			// Inventory is wired last, so only its fields still null after this setter get blank
			// children.
			Wired<Inventory>(i.InventoryScreen, inv =>
			{
				inv.IconPrefab = Prefab("ShakeItem", null, typeof(SpriteRenderer));
				inv.LightedSprite = Prefab("ShakeLight");
			});
			i.BossHP = Panel("BossHP", playUi);
			i.BossHPBar = Add<UISprite>(Obj("BossHPBar", i.BossHP));
			i.AlienText = Panel("AlienText", gameScreen);
			i.BlackPlane = Panel("BlackPlane", gameScreen);
			// CatHint is created at the root, outside every screen.
			i.CatHint = Add<HintPanel>(Panel("CatHint", null), h => h.HintText = Label("CatText", h.gameObject));
			i.InvadersLabel = Label("InvadersReward", i.ResultScreen);
			i.TurretsLabel = Label("TurretReward", i.ResultScreen);
			i.AlcoholLabel = Label("AlcoholReward", i.ResultScreen);
			i.BossLabel = Label("BossReward", i.ResultScreen);
			i.TotalLabel = Label("TotalReward", i.ResultScreen);
			i.WavesLabel = Label("Waves", i.ResultScreen);
			i.RecordLabel = Obj("NewRecord", i.ResultScreen);
			i.RevivePriceLabel = Label("RevivePrice", i.ReviveMenu);
			var tutorial = Prefab("Tutorial", null, typeof(Tutorial));
			i.TutorialPrefab = tutorial;
			var rain = Prefab("RainCrystal", null, typeof(RewardBox));
			Box(rain, 6, 6);
			i.RainCrystal = rain;
			var counter = Prefab("RainCounter", null, typeof(GUIText), typeof(TextCounter));
			// The counter writes to the GUIText component on its own prefab.
			counter.GetComponent<TextCounter>().text = counter.GetComponent<GUIText>();
			counter.GetComponent<TextCounter>().speed = 0.05f;
			i.RainCounter = counter;
			var sell = Prefab("SellTag", null, typeof(UpgradeButton));
			sell.GetComponent<UpgradeButton>().sell_button = true;
			Box(sell, 8, 6);
			i.SellTag = sell;
			i.ShakeIcons = new List<Sprite>();
			// Fifteen named sprites, Shake0 to Shake14.
			for (int s = 0; s <= 14; s++) i.ShakeIcons.Add(new Sprite { name = "Shake" + s });
		});
		// The AdController object was created earlier with that exact name, so Find locates it
		// after Interface has been added.
		ifaceObj.GetComponent<Interface>().Ads = Host.Find("AdController").GetComponent<AdController>();
	}

	/// <summary>The map's other screens: options, language, leaderboard, more games, about, credits, and the small effects.</summary>
	static void Settings(GameObject levels, GameObject gc, GameObject sound)
	{
		var options = Panel("OptionsScreen", null);
		Add<OptionsScreen>(options, o =>
		{
			o.ButtonManual = Obj("ButtonManual", options);
			o.ButtonAutofire = Obj("ButtonAutofire", options);
			// Each option button gets a Background sprite child.
			foreach (var b in new[] { o.ButtonManual, o.ButtonAutofire })
				Add<OptionButton>(b, ob => ob.Background = Add<UISprite>(Obj("Background", b)));
		});
		var volume = Obj("VolumeBar", options, 0, -20, -5);
		Box(volume, 60, 6);
		Add<UIScrollBar>(volume);
		// The ScrollTrigger's type makes this bar control the volume.
		Add<ScrollTrigger>(volume, t => t.Type = ScrollTrigger.TriggerType.VolumeControl);

		var language = Panel("LanguageScreen", null);
		// With no setter, every empty field gets a blank child, including the two buttons that are
		// positioned next.
		var select = Wired<LanguageSelect>(language);
		select.ButtonEnglish.transform.localPosition = new Vector3(-30, 10, 0);
		select.ButtonRussian.transform.localPosition = new Vector3(-30, -10, 0);
		Add<TranslateThis>(Label("PlayLabel", levels).gameObject, t => t.TextValue = Translation.TextType.NewGame);
		Add<TranslateThis>(Label("LanguageLabel", language).gameObject, t => t.TextValue = Translation.TextType.BuildMode);

		var leaders = Panel("LeaderScreen", null);
		var tab = Prefab("LeaderTab", null, typeof(PlayerInfo));
		foreach (var f in new[] { "NameText", "RankText", "ScoresText" })
			typeof(PlayerInfo).GetField(f).SetValue(tab.GetComponent<PlayerInfo>(), Add<UnityEngine.UI.Text>(Obj(f, tab)));
		var root = Obj("LeaderRoot", leaders);
		var leaderList = Obj("LeaderList", leaders);
		Add<LeaderList>(leaderList, l =>
		{
			l.RootObject = root.transform;
			l.Container = new List<GameObject>();
			l.TabPrefab = tab;
			l.shift_speed = 1;
			l.PlayerNames = new List<string> { "Zorg", "Ktulu", "Nova", "Rigel", "Vega", "Orion", "Lyra", "Draco", "Hydra", "Mira" };
		});
		var leaderSlide = Obj("LeaderSlide", leaders, 0, 0, -5);
		Box(leaderSlide, 100, 100, 1);
		// Vertical slides on this 100 by 100 box send OnSlide to LeaderList.
		Add<SlideInput>(leaderSlide, si => { si.Receiver = leaderList; si.Method = "OnSlide"; si.SlideDirection = SlideInput.Direction.vertical; });

		var promo = Panel("PromoScreen", null);
		Add<CrossPromotion>(promo, c =>
		{
			var icon = Obj("PromoIcon", promo);
			Add<UnityEngine.UI.Image>(icon);
			c.PromoIcon = Add<GameButton>(icon);
			c.Content = Obj("PromoContent", promo);
		});
		var aboutGame = Obj("AboutGame", levels);
		Add<AboutGame>(aboutGame);
		var credits = Panel("Credits", null);
		Add<FilmLogo>(credits, f =>
		{
			f.Levels = new List<GameObject>();
			// The five credit lines start hidden.
			for (int i = 1; i <= 5; i++) { var line = Obj("CreditLine" + i, credits); line.SetActive(false); f.Levels.Add(line); }
		});
		var fps = Obj("FPS", null);
		Add<FPS>(fps, f => f.FPSText = Add<GUIText>(Obj("FPSText", fps)));

		// the small moving and hover effects of the map
		Add<Rotation>(Obj("Sun", levels, 70, -40, 20), r => { r.RotationAngle = new Vector3(0, 0, 1); r.RotationSpeed = 0.5f; });
		Add<DrunkEffect>(Obj("DrunkSign", levels, 0, 45, 0));
		Add<HelloMan>(Panel("HelloMan", null));
		Add<TweenTo>(Panel("Popup", null));
		var about = Obj("AboutButton", levels, 80, -45, -5);
		Box(about, 8, 8);
		// The button scales to 1.2 over 0.3 and sends About to AboutGame; the icon that gets the
		// animation is a separate object at the same spot.
		Add<SpriteButton>(about, b => { b.Scale = new Vector3(1.2f, 1.2f, 1.2f); b.TimeToScale = 0.3f; b.Target = aboutGame; b.Message = "About";
			b.ScaleTarget = true; b.AnimationTarget = Obj("AboutIcon", levels, 80, -45, -5); });
	}

	static SkillBar Bar5(string name, GameObject parent)
	{
		// Builds a five-point bar: each point has Filled and Empty children, and the SkillBar
		// receives the points in order.
		var g = Obj(name, parent);
		var points = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			points[i] = Obj(name + "Point" + i, g);
			var sp = Add<SkillPoint>(points[i]);
			sp.filled_sprite = Obj("Filled", points[i]);
			sp.empty_sprite = Obj("Empty", points[i]);
			sp.image_bar = true;
		}
		return Add<SkillBar>(g, b => b.PointBar = points);
	}

	/// <summary>The shop: six upgrades, the ship cards, the free treasure, the crystal chests.</summary>
	static void ShopScreens(GameObject screen)
	{
		var shop = Obj("Shop", screen);
		var cards = Obj("CardsList", shop, 0, 10, 0);
		var list = Add<SlideContainer>(cards, c => { c.Container = new List<GameObject>(); c.shift_speed = 1; });
		for (int i = 1; i <= 5; i++)
		{
			// x = (i - 3) * 30 lays out cards 1 to 5 at -60, -30, 0, 30 and 60, and each card's
			// ItemID matches its number.
			var card = Obj("Card" + i, cards, (i - 3) * 30, 0, 0);
			Add<ItemID>(card, id => id.ID = i);
			list.Container.Add(card);
		}
		var slide = Obj("ShipSlide", shop, 0, 10, -5);
		Box(slide, 170, 40, 1);
		// Horizontal slides on this box, 5 units in front of the cards, send OnSlide to the cards'
		// SlideContainer.
		Add<SlideInput>(slide, si => { si.Receiver = cards; si.Method = "OnSlide"; si.SlideDirection = SlideInput.Direction.horizontal; });
		Wired<Shop>(shop, sh =>
		{
			sh.CardsList = list;
			sh.EnergyBar = Bar5("EnergyBar", shop);
			sh.PowerBar = Bar5("PowerBar", shop);
			sh.PlanetDefence = Bar5("PlanetDefenceBar", shop);
			sh.EnergyTurret = Bar5("EnergyTurretBar", shop);
			sh.FireTurret = Bar5("FireTurretBar", shop);
			sh.IceTurret = Bar5("IceTurretBar", shop);
			sh.Effect = Prefab("BlueEffect");
		});
		// ShopController gets only wired placeholders, with no values set.
		Wired<ShopController>(Obj("ShopController", screen));
	}

	/// <summary>The cocktail bar: twelve ingredients, the recipe list and the shake box.</summary>
	static void Bar(GameObject screen)
	{
		var bar = Obj("BarController", screen);
		var recipe = Prefab("Recipe", "recipe", typeof(SpriteRenderer), typeof(RecipeButton));
		Box(recipe, 30, 12);
		// BuyButton is the blank child that Prefab's wiring made for the empty field; a
		// SpriteRenderer is then added to it.
		recipe.GetComponent<RecipeButton>().BuyButton.AddComponent<SpriteRenderer>();
		Wired<BarController>(bar, b =>
		{
			b.RecipeMenu = Obj("RecipeMenu", bar);
			b.ShopMenu = Obj("ShopMenu", bar);
			b.ShopMenu.SetActive(false);
			b.ButtonList = new List<GameObject>();
			// Both fields point to the same list object, so the ingredients added below show up in
			// each.
			b.IngridientList = b.ButtonList;
			for (int i = 1; i <= 12; i++)
			{
				var type = (BarController.IngridientType)i;
				// Four per row, 15 apart: ingredient 1 sits at (20, 30), 4 at (65, 30), 5 at (20,
				// 15) and 12 at (65, 0); each object is named after its enum value.
				var ing = Obj(type.ToString(), b.RecipeMenu, 20 + (i - 1) % 4 * 15, 30 - (i - 1) / 4 * 15, 0);
				Add<UIButton>(ing);
				Add<UISprite>(Obj("Icon", ing));
				Add<Ingridient>(ing, g => { g.IngridientType = type; g.type = type.ToString(); g.icon_type = type.ToString(); g.CountLabel = Label("Count", ing); });
				b.ButtonList.Add(ing);
			}
			b.Recipe = recipe;
			b.LightIcon = Prefab("LightIcon");
			foreach (var n in new[] { "MixEffect1", "MixEffect2", "MixEffect3", "MixEffect4" })
				typeof(BarController).GetField(n).SetValue(b, Prefab(n, null, typeof(ParticleSystem)));
			b.ShakeIcon = Obj("ShakeIcon", bar, 40, -30, 0);
			Add<SpriteRenderer>(b.ShakeIcon);
			b.Scroll = Add<UIScrollBar>(Obj("Scroll", bar));
			// Four empty slots; no sprites are assigned.
			b.PriceButtons = new Sprite[4];
		});
	}

	static GameObject BossPrefab(string name, int id)
	{
		// The prefab is made without components, so Boss is added after Prefab's wiring and its
		// fields are all set by hand.
		var g = Prefab(name, "boss");
		g.transform.localPosition = new Vector3(60, 0, 0);
		Box(g, 20, 20);
		var boss = Add<Boss>(g, b =>
		{
			b.BossID = id;
			b.Speed = 1;
			b.Direction = new Vector2(0, 1);
			// Health grows with the id: id 1 gets 1000 and id 6 gets 2000.
			b.MaxHealth = 800 + 200 * id;
			b.ShipParts = new List<GameObject>();
			b.CrashParts = new List<GameObject>();
			b.ExplosionParts = new List<GameObject>();
			b.Shield = Obj("Shield", g);
			for (int i = 0; i < 4; i++)
			{
				// Four crash parts are children of the boss, while the four debris pieces are
				// separate prefabs named after it.
				b.CrashParts.Add(Obj("Part" + i, g));
				b.ExplosionParts.Add(Prefab(name + "Debris" + i));
			}
		});
		var lights = new GameObject[3];
		for (int i = 0; i < 3; i++) lights[i] = Obj("Light" + i, g);
		// Each id from 1 to 6 adds its own behaviour script; any other id gets only Boss.
		switch (id)
		{
			case 1: Add<Boss1Behaviour>(g, b => b.LightArray = lights); break;
			case 2:
				// Boss 2's behaviour goes on a child laser tagged "boss", an 80 by 2 box centred
				// 40 units to the left of the boss.
				var laser = Obj("Laser", g, -40, 0, 0);
				laser.tag = "boss";
				Box(laser, 80, 2);
				Add<Boss2Behaviour>(laser, b => b.rotationSpeed = new Vector3(0, 0, 1));
				break;
			case 3:
				// Boss 3's ice zone is its own prefab, tagged "boss_ice" and marked permanent.
				var zone = Prefab("IceZone", "boss_ice", typeof(IceZone));
				zone.GetComponent<IceZone>().permanent = true;
				Box(zone, 10, 10);
				Add<Boss3Behaviour>(g, b =>
				{
					b.IceZone = zone;
					b.LightArray1 = lights;
					// Zones run in steps of 15 from x -60 and alternate between y 25 and -25;
					// ZonesPoint must already be sized when the script is added.
					for (int i = 0; i < b.ZonesPoint.Length; i++) b.ZonesPoint[i] = new Vector3(-60 + i * 15, i % 2 == 0 ? 25 : -25, 0);
				});
				break;
			case 4: Add<Boss4Behaviour>(g, b => { b.LightArray1 = lights; b.LightArray2 = new[] { Obj("Light3", g), Obj("Light4", g), Obj("Light5", g) }; b.RadioLight = Obj("RadioLight", g); }); break;
			case 5: Add<Boss5Behaviour>(g, b => { b.LightArray1 = lights; b.Orb = Obj("Orb", g); }); break;
			case 6:
				var lazer = Prefab("Lazer", "boss", typeof(Bullet));
				Box(lazer, 120, 2);
				Add<Boss6Behaviour>(g, b =>
				{
					b.Lazer = lazer;
					b.LightArray1 = lights;
					b.RadioLight = Obj("RadioLight", g);
					// Four lazer rows at x -60 and y -15, -5, 5 and 15; LazerPositions must
					// already hold four slots.
					for (int i = 0; i < 4; i++) b.LazerPositions[i] = new Vector3(-60, -15 + i * 10, 0);
				});
				break;
		}
		return g;
	}

	static GameObject ItemPrefab(string name, ItemType type)
	{
		// Items are tagged "item" and get a 4 by 4 box.
		var g = Prefab(name, "item", typeof(Item));
		g.GetComponent<Item>().Type = type;
		Box(g, 4, 4);
		return g;
	}

	static GameObject AsteroidPrefab(string name, bool ice, bool fire, bool agressive = false)
	{
		// Asteroids are tagged "trash", the same tag the explosion test gives its falling boxes.
		var g = Prefab(name, "trash", typeof(Asteroid));
		var a = g.GetComponent<Asteroid>();
		a.Ice = ice;
		a.Fire = fire;
		a.Agressive = agressive;
		Box(g, 6, 6);
		return g;
	}
}
