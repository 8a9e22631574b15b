/*
 * Builds the game's hierarchy in code under one inactive root, fills the public fields each script
 * reads, then activates the root and runs one frame. Because the root stays inactive while
 * building, no Awake or OnEnable runs on half-wired components; activation then sends them down
 * the tree, skipping branches that are still inactive (Prefabs, HUD, Map, panels), and the frame
 * sends Start and the first Update. Templates under Prefabs are handed to scripts as fields and
 * stay inactive themselves. Main calls Build once before any command.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The scene Unity would load, which does not ship: the game's objects, built under one inactive root and
// joined as the scripts expect, then activated so that Awake, OnEnable and Start run as in a scene load.
public static partial class Host
{
	/// <summary>
	/// The four virtual stick axes; Build centres each at 0, and the axis command accepts only
	/// these names.
	/// </summary>
	static readonly string[] sticks = { "MoveHorizontal", "MoveVertical", "AttackHorizontal", "AttackVertical" };

	public static void Build()
	{
		foreach (string stick in sticks)
			CrossPlatformInputManager.SetAxis(stick, 0);
		// Stays inactive until the end of Build, so every AddComponent below finds its branch
		// inactive and defers Awake.
		GameObject scene = Obj("Scene", null, active: false);
		Transform root = scene.transform;

		// Prefabs, under an inactive holder as in the project's assets.
		Transform prefabs = Obj("Prefabs", root, active: false).transform;
		// A target with 30 health; Enemy sets both healthMax and healthCurrent.
		Target dummy = Enemy<Target>("Dummy", prefabs, 30);
		dummy.targetAnimator = dummy.gameObject.AddComponent<Animator>();
		// Two AttackEnemy templates differing only in numbers: Bot has 100 health and 5 damage,
		// Boss 300 health and 10 damage.
		AttackEnemy bot = Bot("Bot", prefabs, 100, 5), boss = Bot("Boss", prefabs, 300, 10);
		Rocket rocket = Add<Rocket>("Rocket", prefabs);
		rocket.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "rocketExplosion" };
		rocket.speed = 1;
		rocket.mesh = Obj("Mesh", rocket.transform);
		// The rocket's explosion starts hidden, beside its Mesh.
		rocket.explosionEffect = Obj("Explosion", rocket.transform, active: false);

		GameObject gameObject = Obj("GameController", root);
		GameController game = gameObject.AddComponent<GameController>();
		gameObject.AddComponent<AdsCounter>();
		// Each sound is a child AudioSource named after it; FindSound matches a name exactly,
		// while PlayRandomSound("minigun") matches by prefix and picks among minigun1 to minigun3.
		gameObject.AddComponent<SoundManager>().sounds = new[] { "botShoot", "botDeath", "rocketStart", "minigun1", "minigun2", "minigun3" }
			.Select(sound => Add<AudioSource>(sound, gameObject.transform)).ToArray();
		// Five map objects, Island A to Island E, one per letter of "ABCDE".
		game.maps = "ABCDE".Select(island => Obj("Island " + island, root)).ToArray();

		GameObject player = Obj("Player", root);
		player.layer = 11;
		Hover hover = player.AddComponent<Hover>();
		// The player's Rigidbody: mass 2, drag 1, angular drag 10; bots get mass 20 with the same
		// drags.
		Body(player, 2, 1, 10);
		player.AddComponent<AudioSource>();
		player.AddComponent<SphereCollider>().radius = 2;
		player.AddComponent<RadarObject>().type = Radar.RadarType.Player;
		Optimizer optimizer = player.AddComponent<Optimizer>();
		optimizer.tag = "Tree";
		optimizer.dist = 10000;
		optimizer.steps = 2;
		// Head sits 1 above the hull, Minigun 1 ahead of the head and MinigunShot 1 further on, so
		// the muzzle is at (0, 1, 2) from the player; RocketStart is 1 above the head, at (0, 2,
		// 0).
		hover.head = Obj("Head", player.transform, 0, 1, 0).transform;
		hover.minigun = Obj("Minigun", hover.head, 0, 0, 1).transform;
		hover.minigunShot = Obj("MinigunShot", hover.minigun, 0, 0, 1).transform;
		hover.minigunParticle = hover.minigunShot.gameObject.AddComponent<ParticleSystem>();
		hover.vint = Obj("Vint", player.transform, 0, 2, 0).transform;
		hover.rocketStartPosition = Obj("RocketStart", hover.head, 0, 1, 0).transform;
		hover.streamEffect = Add<StreamEffect>("Stream", player.transform);
		Add<ParticleSystem>("HeadParticle", hover.head).gameObject.AddComponent<RotateParticleToParent>();
		// The camera is 5 up and 10 behind the player, pitched 15 degrees down, and tagged
		// MainCamera.
		GameObject camera = Obj("MainCamera", player.transform, 0, 5, -10);
		camera.tag = "MainCamera";
		camera.transform.localRotation = Quaternion.Euler(15, 0, 0);
		camera.AddComponent<Camera>();
		// Two Tree-tagged objects: one about 14 units from the player's start at the origin (√(10²
		// + 10²)), the other about 424 away (√(300² + 300²)).
		Obj("TreeNear", root, 10, 0, 10).tag = "Tree";
		Obj("TreeFar", root, 300, 0, 300).tag = "Tree";

		GameObject controller = Obj("PlayerController", root);
		PlayerController control = controller.AddComponent<PlayerController>();
		PlayerData data = controller.AddComponent<PlayerData>();
		control.player = player;
		control.hover = hover;
		data.healthMax = 100;
		data.armorMax = 50;
		data.heatMax = 100;
		data.heatUp = 25;
		data.heatCooling = 20;
		data.minigunAttack = 10;
		data.minigunSpeed = 0.1f;
		data.rocketAttack = 60;

		// The HUD starts hidden and GameController.StartGame shows it, so its scripts wake only
		// when a game starts.
		GameObject hud = Obj("HUD", root, active: false);
		data.healthBar = Bar("HealthBar", hud.transform);
		data.armorBar = Bar("ArmorBar", hud.transform);
		data.heatBar = Bar("HeatBar", hud.transform);
		data.rocketText = Add<Text>("RocketText", hud.transform);
		control.crosshair = Add<Image>("Crosshair", hud.transform).transform;
		control.blink = Add<Blink>("Overheat", hud.transform);
		// The warning starts inactive; Blink.Play turns it on.
		control.blink.warning = Add<Image>("OverheatWarning", control.blink.transform, active: false).gameObject;
		RocketTarget rocketTarget = Add<RocketTarget>("RocketTarget", hud.transform);
		rocketTarget.rocketPrefab = rocket.gameObject;
		rocketTarget.crosshair = Add<Image>("RocketCrosshair", rocketTarget.transform).transform;
		rocketTarget.player = player.transform;
		// Rocket button at (900, 100) and fire button at (100, 100); Resizer below gets both.
		rocketTarget.rocketButton = Add<Button>("RocketButton", rocketTarget.transform, 900, 100).gameObject;
		Radar radar = Add<Radar>("Radar", hud.transform);
		radar.radarContainer = Obj("RadarContainer", radar.transform).transform;
		// The radar icon template lives under Prefabs, so it stays inactive.
		radar.radarIcon = Add<Image>("RadarIcon", prefabs).gameObject;
		radar.radarTypeSprites = Sprites(3);
		GameObject fireButton = Add<Button>("FireButton", hud.transform, 100, 100).gameObject;

		// The map starts hidden; ShowHide below lists it with the market as its menu.
		MapPointHolder map = Add<MapPointHolder>("Map", root, active: false);
		map.iconPrefab = Add<Image>("MapIcon", prefabs).gameObject;
		map.sprites = Sprites(3);

		EnemyManager enemies = Add<EnemyManager>("EnemyManager", root);
		// Each enemy kind has exactly one template.
		enemies.dummyPrefabs = new Object[] { dummy.gameObject };
		enemies.enemyPrefabs = new Object[] { bot.gameObject };
		enemies.bossPrefabs = new Object[] { boss.gameObject };
		enemies.player = player.transform;
		enemies.missionManager = Add<MissionManager>("MissionManager", root);
		// Points for the most that a quest asks at level 5, the top of the market's bars.
		Mission<AttackMission>("AttackMission", root, MissionManager.IslandType.A, 15, 1);
		// Defense gets 6 unit points and no boss point, with waveMax 4.
		Mission<DefenseMission>("DefenseMission", root, MissionManager.IslandType.B, 6, 0).waveMax = 4;
		Mission<FollowMission>("FollowMission", root, MissionManager.IslandType.C, 15, 0);

		GameObject marketObject = Obj("Market", root);
		MarketController market = marketObject.AddComponent<MarketController>();
		market.moneyCurrent = Add<Text>("MoneyText", marketObject.transform);
		string[] pages = { "Stats", "Weapons", "Skins", "Missions" };
		market.bookmarks = pages.Select(page => Add<Button>(page + "Bookmark", marketObject.transform).gameObject).ToArray();
		market.pages = pages.Select(page => Obj(page + "Page", marketObject.transform, active: false)).ToArray();
		// Four priced bars on the Stats page, and the only ones with withSkin set; each type is
		// the stat with its first letter lowered, so "RocketAmmo" gives "rocketAmmo".
		market.bars = new[] { "Health", "Armor", "Heat", "RocketAmmo" }
			.Select(stat => Steps(stat + "Stat", char.ToLower(stat[0]) + stat.Substring(1), true, market.pages[0].transform, true)).ToArray();
		Transform weapons = market.pages[1].transform, skins = market.pages[2].transform;
		// Weapon bars have a price but not withSkin.
		market.minigun = Steps("MinigunWeapon", "minigun", false, weapons, true);
		market.rockets = Steps("RocketWeapon", "rocket", false, weapons, true);
		market.rocketNum = Add<Text>("RocketNum", weapons);
		market.rocketBuyButton = Add<Button>("RocketBuyButton", weapons);
		market.skinLock = Obj("SkinLock", skins);
		market.skinPreview = Add<Image>("SkinPreview", skins);
		market.skinPrice = Add<Text>("SkinPrice", skins);
		market.skinStats = Add<Text>("SkinStats", skins);
		market.skinsSprites = Sprites(3);
		Add<Button>("SkinBuyButton", skins);
		// One unpriced bar per QuestType name, with a lock object and a Button added to the bar
		// itself.
		market.missions = System.Enum.GetNames(typeof(MissionManager.QuestType)).Select(quest =>
		{
			StepBar item = Steps(quest, quest, false, market.pages[3].transform, false);
			item.gameObject.AddComponent<MissionItem>().lockImage = Obj(quest + "Lock", item.transform);
			item.gameObject.AddComponent<Button>();
			return item.gameObject;
		}).ToArray();

		// Filled before the root is activated, so every reference is set when the scripts wake.
		game.playerController = control;
		game.playerData = data;
		game.rocketTarget = rocketTarget;
		game.enemyManager = enemies;
		game.missionManager = enemies.missionManager;
		game.radar = radar;
		game.market = marketObject;
		game.hud = hud;
		// Both end panels start hidden; FinishGame shows one of them.
		game.winPanel = Obj("Win", root, active: false);
		game.losePanel = Obj("Lose", root, active: false);

		Tutorial tutorial = Add<Tutorial>("Tutorial", root);
		// Three pages, TutorialPage1 to TutorialPage3, all starting hidden.
		tutorial.pages = Enumerable.Range(1, 3).Select(page => Obj("TutorialPage" + page, tutorial.transform, active: false)).ToArray();
		ShowHide showHide = Add<ShowHide>("ShowHide", root);
		showHide.menu = new[] { marketObject, map.gameObject };
		showHide.btn1 = Obj("MenuButton1", showHide.transform, active: false);
		showHide.btn2 = Obj("MenuButton2", showHide.transform, active: false);
		Add<Resizer>("Resizer", root).btn = new[] { fireButton, rocketTarget.rocketButton };
		AdsVersionSwitcher stores = Add<AdsVersionSwitcher>("AdsVersionSwitcher", root);
		// Of the two store buttons, only the Amazon one starts active.
		stores.showInGoogle = new[] { Obj("GoogleButton", stores.transform, active: false) };
		stores.showInAmazon = new[] { Obj("AmazonButton", stores.transform) };
		Add<ButtonYouTube>("YouTubeButton", root).gameObject.AddComponent<Button>();
		// A PropSpot at (20, 0, 20) holding two prop templates from Prefabs.
		Add<SpawnRandom>("PropSpot", root, 20, 0, 20).gos = new[] { Obj("PropA", prefabs), Obj("PropB", prefabs) };

		// Sends Awake and then OnEnable to each behaviour in turn, each object's components before
		// its children.
		scene.SetActive(true);
		// One frame, since RoundToInt(0.02 / 0.02) = 1; it sends Start to every live behaviour,
		// then the first Update.
		Engine.Run(Engine.step);
	}

	/// <summary>
	/// Parenting comes first so that localPosition is relative to the parent; the object has no
	/// behaviours yet, so deactivating it last wakes nothing.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// The active state is set before the component is added, so on an inactive object or branch
	/// its Awake waits for activation.
	/// </summary>
	static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true) where T : Component =>
		Obj(name, parent, x, y, z, active).AddComponent<T>();

	/// <summary>
	/// count new sprites, all named blank.
	/// </summary>
	static Sprite[] Sprites(int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = "blank" }).ToArray();

	static void Body(GameObject g, float mass, float drag, float angularDrag)
	{
		Rigidbody body = g.AddComponent<Rigidbody>();
		body.mass = mass;
		body.drag = drag;
		body.angularDrag = angularDrag;
	}

	/// <summary>
	/// An enemy template: tagged Enemy, with a radius 2 sphere collider and an Enemy radar marker,
	/// then the enemy script with its health.
	/// </summary>
	static T Enemy<T>(string name, Transform parent, float health) where T : Enemy
	{
		GameObject g = Obj(name, parent);
		g.tag = "Enemy";
		g.AddComponent<SphereCollider>().radius = 2;
		g.AddComponent<RadarObject>().type = Radar.RadarType.Enemy;
		T enemy = g.AddComponent<T>();
		enemy.healthMax = enemy.healthCurrent = health;
		return enemy;
	}

	static AttackEnemy Bot(string name, Transform parent, float health, float damage)
	{
		AttackEnemy bot = Enemy<AttackEnemy>(name, parent, health);
		bot.attackDamage = damage;
		Body(bot.gameObject, 20, 1, 10);
		bot.head = Obj("Head", bot.transform, 0, 1, 0).transform;
		bot.gun = Obj("Gun", bot.head, 0, 0, 1).transform;
		bot.mesh = Obj("Mesh", bot.transform);
		// Explosion and shot effects start inactive, the shot placed under the gun.
		bot.explosionEffect = Obj("Explosion", bot.transform, active: false);
		bot.shotEffect = Obj("Shot", bot.gun, active: false);
		return bot;
	}

	/// <summary>
	/// The Text and the StatBar share one object, with the fill Image as a child; isCurrentAndMax
	/// is set on each bar.
	/// </summary>
	static StatBar Bar(string name, Transform parent)
	{
		Text text = Add<Text>(name, parent);
		StatBar bar = text.gameObject.AddComponent<StatBar>();
		bar.BarIndicator = Add<Image>(name + "Fill", bar.transform).gameObject;
		bar.textIndicator = text;
		bar.isCurrentAndMax = true;
		return bar;
	}

	// Five segments, each with a lock mark as child 0 and a fill mark as child 1, and a buy button showing the price.
	static StepBar Steps(string name, string type, bool withSkin, Transform parent, bool priced)
	{
		StepBar bar = Add<StepBar>(name, parent);
		bar.type = type;
		bar.withSkin = withSkin;
		// Segments are named name1 to name5; Lock is created before Fill, which makes them child 0
		// and child 1.
		bar.fills = Enumerable.Range(1, 5).Select(i =>
		{
			Transform segment = Obj(name + i, bar.transform).transform;
			Obj("Lock", segment);
			Obj("Fill", segment);
			return segment;
		}).ToArray();
		// For a priced bar, one child Text serves as both the price label and, with its Button,
		// the buy button.
		if (priced)
		{
			bar.valueText = Add<Text>(name + "Button", bar.transform);
			bar.button = bar.valueText.gameObject;
			bar.button.AddComponent<Button>();
		}
		return bar;
	}

	/// <summary>
	/// Points are added while the root is inactive, so Mission.Awake, which copies them as the
	/// scene's points, sees them all once the root is activated.
	/// </summary>
	static T Mission<T>(string name, Transform root, MissionManager.IslandType island, int units, int bosses) where T : Mission
	{
		T mission = Add<T>(name, root);
		mission.island = island;
		// In a row ahead of the player's point, within the bots' waking range.
		for (int i = 0; i < units; i++)
			mission.unitPoints.Add(Obj("UnitPoint", mission.transform, 5 * (i - (units - 1) / 2f), 0, 70).transform);
		// Units are spaced 5 apart around x = 0: 15 units give x = 5·(i − 7), from −35 to 35, and
		// 6 units span −12.5 to 12.5. Bosses all stand at (0, 0, 75), just behind that row.
		for (int i = 0; i < bosses; i++)
			mission.bossPoints.Add(Obj("BossPoint", mission.transform, 0, 0, 75).transform);
		// One player point, 5 ahead of the mission's origin.
		mission.playerPoints.Add(Obj("PlayerPoint", mission.transform, 0, 0, 5).transform);
		return mission;
	}
}
