/*
 * xUnit tests that build the whole game through Host.Build and drive it with text commands passed
 * to Host.Execute ("click", "wait", "axis", "key"), then check scene objects, PlayerPrefs values
 * and the captured console output. The engine, PlayerPrefs, Random, Screen and Console are static
 * and shared by every test, so the constructor resets them before each one and the assembly
 * attribute turns off parallel runs. Start writes preference pairs and builds the scene; Play also
 * starts a quest at a given level and returns the running Mission; the remaining helpers look
 * objects up by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from no objects, empty PlayerPrefs and a seeded Random, builds the game with the start's
// own code and plays it through the start's commands.
public class GameTests : IDisposable
{
	/// <summary>
	/// Debug.Log in the stubs writes to Console, so sounds, animation triggers, opened URLs and ads
	/// all land in this buffer, and the tests search it with Contains, Matches and the Ads count.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// Keeps the runner's own writer so that Dispose can put it back; otherwise later output would
	/// keep going into this test's buffer.
	/// </summary>
	readonly TextWriter console = Console.Out;

	public GameTests()
	{
		Engine.Unload();
		// DeleteAll empties the values and rewrites PlayerPrefs.txt, so no money or level saved by
		// an earlier test carries over.
		PlayerPrefs.DeleteAll();
		// A fixed seed makes every run draw the same numbers from UnityEngine.Random.
		UnityEngine.Random.InitState(7);
		// Screen.width is a static field, and the resizer test sets it to 960, so it is restored
		// here for the tests after it.
		Screen.width = 1280;
		Console.SetOut(output);
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>
	/// Each space-separated "key=value" pair is saved before the build, so the game reads it at
	/// startup; RemoveEmptyEntries skips the trailing space Play leaves when it has no extra pairs,
	/// and a pair without "=" or with a non-integer value throws.
	/// </summary>
	static void Start(string prefs = "")
	{
		foreach (string pair in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
		Host.Build();
	}

	/// <summary>
	/// Setting value_&lt;quest&gt; to the level makes one StartMissionWith click enough to start
	/// the quest; with no level, as in the purchase theory, the first click buys and a second one
	/// starts.
	/// </summary>
	static Mission Play(string quest, int level, string prefs = "")
	{
		Start($"value_{quest}={level} tutorial=1 {prefs}");
		Do("click MissionsBookmark ChangePage 3", $"click {quest} StartMissionWith {quest}");
		return GameController.Instance.missionManager.currentMission;
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Host.Execute(line);
	}

	static GameObject Get(string name) => GameObject.Find(name);
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// activeInHierarchy counts an object as hidden whenever any of its parents is inactive, not
	/// only when it is switched off itself.
	/// </summary>
	static bool Shown(string name) => Get(name).activeInHierarchy;
	static string Text(string name) => Get<Text>(name).text;
	/// <summary>
	/// A key that was never saved reads as 0.
	/// </summary>
	static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
	static Transform Player => Get("Player").transform;
	/// <summary>
	/// Counts every "ad shown" line printed since the constructor, so each assertion compares
	/// against a running total.
	/// </summary>
	int Ads => Regex.Matches(output.ToString(), "ad shown").Count;

	[Fact]
	public void StartOpensTheMarketOnItsFirstPageAndTheTutorialOnlyOnce()
	{
		Start("money=1234");
		Assert.True(Shown("Market") && Shown("StatsPage") && !Shown("MissionsPage"));
		Assert.Equal("1234", Text("MoneyText"));
		Assert.True(Shown("TutorialPage1"));
		Do("click Tutorial NextPage");
		Assert.True(!Shown("TutorialPage1") && Shown("TutorialPage2"));
		// PlayerPrefs is not cleared here, so the rebuilt game still holds what the first build
		// saved, and the tutorial stays closed.
		Engine.Unload();
		Host.Build();
		Assert.False(Shown("TutorialPage1"));
	}

	[Fact]
	public void ABookmarkOpensItsPageAndClosesTheOthers()
	{
		Start();
		Do("click SkinsBookmark ChangePage 2");
		Assert.True(Shown("SkinsPage") && !Shown("StatsPage") && !Shown("WeaponsPage") && !Shown("MissionsPage"));
		// The open page's bookmark is scaled to 1.2 while the others are kept at 1.
		Assert.Equal(1.2f, Get("SkinsBookmark").transform.localScale.x);
		Assert.Equal(1f, Get("StatsBookmark").transform.localScale.x);
	}

	[Fact]
	public void AWeaponUpgradePaysThePriceOfItsLevelAndTooLittleMoneyChangesNothing()
	{
		// The first upgrade costs 10000 (10300 leaves 300); the button then shows 300, the
		// price_minigun_1 value, as the cost of the next level.
		Start("money=10300 price_minigun_1=300");
		Do("click WeaponsBookmark ChangePage 1", "click MinigunWeaponButton UpgradeWeapon minigun");
		Assert.Equal(1, Pref("value_minigun"));
		Assert.Equal("300", Text("MoneyText"));
		Assert.True(Get<StepBar>("MinigunWeapon").fills[0].GetChild(1).gameObject.activeSelf);
		Assert.Equal("300", Text("MinigunWeaponButton"));
		// The second click pays the last 300 and reaches level 2; the third finds 0 money and
		// leaves the level at 2.
		Do("click MinigunWeaponButton UpgradeWeapon minigun", "click MinigunWeaponButton UpgradeWeapon minigun");
		Assert.Equal(2, Pref("value_minigun"));
		Assert.Equal(0, Pref("money"));
		Assert.Equal(2, Get<StepBar>("MinigunWeapon").currentValue);
	}

	[Fact]
	public void RocketsBoughtAreSavedAndTheBuyButtonGoesOffAtTheSkinsCap()
	{
		Start("money=100000 value_rockets=4 value_rocketAmmo_0=1");
		Do("click WeaponsBookmark ChangePage 1", "click RocketBuyButton BuyRocket");
		Assert.Equal(5, Pref("value_rockets"));
		Assert.Equal("5", Text("RocketNum"));
		// Three clicks in all raise the count only from 4 to 6, after which the buy button is no
		// longer interactable.
		Do("click RocketBuyButton BuyRocket", "click RocketBuyButton BuyRocket");
		Assert.Equal(6, Pref("value_rockets"));
		Assert.False(Get<Button>("RocketBuyButton").interactable);
	}

	[Fact]
	public void AStatUpgradeRaisesTheSelectedSkinsLevelOnly()
	{
		// Skin 1 is selected, so the upgrade is saved under value_health_1 and skin 0's level
		// stays at 0.
		Start("money=10000 value_skins=2 value_skin_1=1 value_selectedSkin=1");
		Do("click HealthStatButton UpgradeStats health");
		Assert.Equal(1, Pref("value_health_1"));
		Assert.Equal(0, Pref("value_health_0"));
		Assert.Equal(1, Get<StepBar>("HealthStat").currentValue);
	}

	[Fact]
	public void SkinsWrapRoundAndALockedSkinIsPreviewedWithItsPriceUntilBought()
	{
		Start("money=10000 value_skins=3 value_skin_0=1");
		// With three skins, stepping back from page 0 wraps to page 2.
		Do("click SkinsBookmark ChangePage 2", "click SkinPreview SkinChangePage -1");
		MarketController market = Get<MarketController>("Market");
		Assert.Equal(2, market.currentSkinPage);
		Assert.Same(market.skinsSprites[2], Get<Image>("SkinPreview").sprite);
		Assert.True(Shown("SkinLock") && Shown("SkinPrice"));
		Assert.Equal("10000", Text("SkinPrice"));
		// Previewing a locked skin leaves the selected skin unchanged.
		Assert.Equal(0, Pref("value_selectedSkin"));
		Do("click SkinBuyButton BuySkin");
		Assert.Equal(1, Pref("value_skin_2"));
		Assert.Equal(0, Pref("money"));
		Assert.False(Shown("SkinLock"));
		Assert.Equal(2, Pref("value_selectedSkin"));
		// Stepping forward from page 2 wraps to 0, and since skin 0 is owned it becomes the
		// selected skin.
		Do("click SkinPreview SkinChangePage 1");
		Assert.Equal(0, Pref("value_selectedSkin"));
	}

	[Theory]
	[InlineData("Training", "Island C", 3)]
	[InlineData("KillObject", "Island A", 1)]
	[InlineData("KillBoss", "Island A", 1)]
	[InlineData("KillAll", "Island A", 3)]
	[InlineData("Survive", "Island B", 1)]
	public void AMissionIsBoughtThenStartedWithItsTargetsOnItsIsland(string quest, string island, int targets)
	{
		// With 1500, the first click pays 1000 and leaves the Market open; only the second click
		// starts the mission.
		Start("money=1500 tutorial=1");
		Do("click MissionsBookmark ChangePage 3", $"click {quest} StartMissionWith {quest}");
		Assert.Equal(500, Pref("money"));
		Assert.True(Shown("Market"));
		Do($"click {quest} StartMissionWith {quest}");
		Assert.True(Shown("HUD") && !Shown("Market") && Shown(island));
		// Exactly one of the maps may be active at once.
		Assert.Single(GameController.Instance.maps, map => map.activeSelf);
		Mission mission = GameController.Instance.missionManager.currentMission;
		Assert.Equal(targets, mission.enemies.Count);
		Assert.All(mission.enemies, e => Assert.True(e.gameObject.activeInHierarchy && e.transform.position.z >= 70));
		Assert.Equal(mission.playerPoints[0].position, Player.position);
	}

	/// <summary>
	/// For example, KillAll at level 4 spawns 12 enemies and all 12 are targets, while KillBoss at
	/// level 5 spawns 11 with a single target.
	/// </summary>
	[Theory]
	[InlineData("KillAll", 4, 12, 12)]
	[InlineData("KillBoss", 5, 11, 1)]
	[InlineData("KillObject", 5, 12, 1)]
	[InlineData("Training", 5, 15, 15)]
	[InlineData("Survive", 5, 6, 6)]
	public void TheNumbersOfAQuestScaleWithItsLevel(string quest, int level, int spawned, int targets)
	{
		Mission mission = Play(quest, level);
		Assert.Equal(spawned, GameController.Instance.enemyManager.enemies.Count);
		Assert.Equal(targets, mission.enemies.Count);
		if (mission is DefenseMission defense)
			Assert.Equal(24, defense.unitsMax);
	}

	[Fact]
	public void KillingTheTargetWinsTheMission()
	{
		Mission mission = Play("KillObject", 1);
		// Level 1 spawns two enemies but only one target, mission.enemies[0].
		Assert.Equal(2, GameController.Instance.enemyManager.enemies.Count);
		mission.enemies[0].Hit(1000);
		Do("wait 2.5");
		Assert.Equal(2, Pref("value_KillObject"));
		// The money pref started at 0, so after the win it equals the reward alone, and the quest
		// level moves from 1 to 2.
		Assert.Equal(GameController.Instance.winReward, Pref("money"));
		Assert.True(Shown("Win") && !Shown("HUD"));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Enemy>());
	}

	[Fact]
	public void SurviveBringsAWaveWhenOneIsWipedOutAndTheLastWins()
	{
		// Four waves of two, more than the mission's six unit points hold at once.
		Mission mission = Play("Survive", 2);
		// Each wave must be all in MoveToTarget and go to Dead on a lethal hit; the next wave
		// appears within the 2.5 s wait, and Win shows only after the fourth.
		for (int wave = 1; wave <= 4; wave++)
		{
			Assert.False(Shown("Win"));
			Assert.Equal(2, mission.enemies.Count);
			foreach (AttackEnemy bot in mission.enemies.ToArray())
			{
				Assert.Equal(AttackEnemy.BehaviorState.MoveToTarget, bot.currentState);
				bot.Hit(1000);
				Assert.Equal(AttackEnemy.BehaviorState.Dead, bot.currentState);
			}
			Do("wait 2.5");
		}
		Assert.True(Shown("Win"));
	}

	[Fact]
	public void TheSticksDriveTheHoverForwardAndTurnIt()
	{
		Play("Training", 1);
		// One second at full forward stick must carry the hover beyond z = 10.
		Do("axis MoveVertical 1", "wait 1");
		Assert.True(Player.position.z > 10);
		Do("axis MoveVertical 0", "axis MoveHorizontal 1", "wait 1");
		// A positive yaw is a turn to the right in Unity's y-up, left-handed frame.
		Assert.InRange(Player.rotation.eulerAngles.y, 20, 180);
	}

	[Fact]
	public void TheMinigunFiresAfterTheHoldHitsABotAndOverheatsUntilLetGo()
	{
		Mission mission = Play("KillAll", 1);
		Enemy bot = mission.enemies[0];
		// Puts the bot straight ahead on the z axis, within the minigun's reach.
		bot.transform.position = new Vector3(0, 0, 35);
		ParticleSystem particle = Get<Hover>("Player").minigunParticle;
		PlayerController control = Get<PlayerController>("PlayerController");
		// Holding fire fires nothing for the first 1.9 s; by 2.4 s the minigun is firing and the
		// bot is hurt.
		Do("click PlayerController AttackStart", "wait 1.9");
		Assert.False(particle.isPlaying);
		Assert.Equal(100, bot.healthCurrent);
		Do("wait 0.5");
		Assert.True(particle.isPlaying);
		Assert.True(bot.healthCurrent < 100);
		Assert.Matches("sound minigun[1-3]", output.ToString());
		// By 7.9 s of holding, the heat has tripped the overheat, which stops the particle and
		// shows the warning until fire is released.
		Do("wait 5.5");
		Assert.True(control.minigunOverheated && !particle.isPlaying && Shown("OverheatWarning"));
		Do("click PlayerController AttackStop", "wait 0.1");
		Assert.False(control.minigunOverheated || Shown("OverheatWarning"));
	}

	[Fact]
	public void HeatOverheatsAtItsMaximumAndCoolsASecondAfterTheLastChange()
	{
		Play("Training", 1);
		PlayerData data = GameController.Instance.playerData;
		// 99 heat stays under the maximum; adding 5 more reaches it, and the reading is capped at
		// 100.
		Assert.False(data.ChangeHeat(99));
		Assert.True(data.ChangeHeat(5));
		Do("wait 0.9");
		Assert.Equal(100, data.heatCurrent);
		// The heat holds at 100 for 0.9 s, then by 1.5 s it has fallen to about 90.
		Do("wait 0.6");
		Assert.InRange(data.heatCurrent, 88, 92);
	}

	[Fact]
	public void TheOverheatWarningFlashesItsCountThenStaysUntilStopped()
	{
		Play("Training", 1);
		Blink blink = Get<Blink>("Overheat");
		// The fire button held, as PlayerController stops the warning each frame it is up.
		Do("click PlayerController AttackStart");
		var seen = new List<bool>();
		// Play(2) is called again every 0.1 s, and the count of four changes shows that these
		// calls do not restart the flashing.
		for (int i = 0; i < 14; i++)
		{
			blink.Play(2);
			seen.Add(Shown("OverheatWarning"));
			Do("wait 0.1");
		}
		// Four changes that end on shown mean the first sample was shown too: on, off, on, off,
		// then on for good.
		Assert.Equal(4, seen.Zip(seen.Skip(1), (a, b) => a != b).Count(changed => changed));
		Assert.True(seen.Last());
		blink.Stop();
		Assert.False(Shown("OverheatWarning"));
	}

	[Fact]
	public void ARocketFliesToTheLockedBotAndHurtsIt()
	{
		Play("KillAll", 1, "value_rockets=2");
		// The lock needs one frame to pick its target.
		Do("wait 0.1");
		Enemy nearest = GameController.Instance.enemyManager.enemies.OrderBy(e => Vector3.Distance(e.transform.position, Player.position)).First();
		Assert.Same(nearest.transform, Get<RocketTarget>("RocketTarget").target);
		Assert.True(Shown("RocketCrosshair") && Shown("RocketButton"));
		Do("click RocketButton Shoot", "wait 4");
		// Only one rocket hit the nearest bot, so its health is exactly 100 minus rocketAttack.
		Assert.Equal(100 - GameController.Instance.playerData.rocketAttack, nearest.healthCurrent);
		Assert.Equal(1, Pref("value_rockets"));
		Assert.Equal("1", Text("RocketText"));
		Assert.Contains("sound rocketStart", output.ToString());
	}

	[Fact]
	public void TheRocketLockTakesTheNearestBotInRangeWhileRocketsLast()
	{
		Mission mission = Play("KillAll", 1, "value_rockets=1");
		List<Enemy> bots = mission.enemies;
		// Bots 200, 210 and 220 ahead are all out of the lock's range, so nothing is locked.
		for (int i = 0; i < 3; i++)
			bots[i].transform.position = Player.position + new Vector3(0, 0, 200 + 10 * i);
		Do("wait 0.1");
		Assert.False(Shown("RocketCrosshair") || Shown("RocketButton"));
		// At 140 and 145, bot 2 is the nearer one and gets the lock, so the range reaches at least
		// 140 and stops short of 200.
		bots[2].transform.position = Player.position + new Vector3(0, 0, 140);
		bots[1].transform.position = Player.position + new Vector3(0, 0, 145);
		Do("wait 0.1");
		Assert.Same(bots[2].transform, Get<RocketTarget>("RocketTarget").target);
		Assert.True(Shown("RocketCrosshair"));
		Do("click RocketButton Shoot", "wait 0.2");
		// Firing the only rocket leaves none, so the crosshair and button hide even though a bot
		// is still in range.
		Assert.False(Shown("RocketCrosshair") || Shown("RocketButton"));
	}

	[Fact]
	public void ABotWakesNearThePlayerClosesInAndShootsUntilThePlayerDies()
	{
		Mission mission = Play("KillAll", 1);
		AttackEnemy bot = (AttackEnemy)mission.enemies[0];
		Vector3 start = Player.position + new Vector3(40, 0, 60);
		// About 165 away the bot keeps sleeping; at start, about 72 away, it wakes within 2 s.
		bot.transform.position = start + new Vector3(0, 0, 100);
		Do("wait 2.1");
		Assert.Equal(AttackEnemy.BehaviorState.Sleep, bot.currentState);
		bot.transform.position = start;
		Do("wait 2");
		Assert.Equal(AttackEnemy.BehaviorState.MoveToTarget, bot.currentState);
		Do("wait 2.5");
		Vector3 toPlayer = Player.position - bot.transform.position;
		// The bot must have closed in by over 5 units and be facing within 15° of the player.
		Assert.True(toPlayer.magnitude < (Player.position - start).magnitude - 5);
		Assert.True(Quaternion.Angle(bot.transform.rotation, Quaternion.LookRotation(toPlayer, Vector3.up)) < 15);
		PlayerData data = GameController.Instance.playerData;
		// Armor takes the first shots while health is untouched.
		Assert.True(data.armorCurrent < data.armorMax && data.healthCurrent == data.healthMax);
		Do("wait 60");
		Assert.True(data.healthCurrent <= 0 && data.armorCurrent <= 0);
		Assert.True(Shown("Lose") && !Shown("HUD") && !GameController.Instance.isGame);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Enemy>());
		Assert.Contains("sound botShoot", output.ToString());
		// The next run counts only its own targets.
		Do("click Market SetActive true", "click MissionsBookmark ChangePage 3", "click KillAll StartMissionWith KillAll");
		Assert.Equal(3, mission.enemies.Count);
	}

	[Fact]
	public void DamageTakesArmorFirstAndCarriesTheRestToHealth()
	{
		Play("Training", 1);
		PlayerData data = GameController.Instance.playerData;
		// Armor drops 50 to 20; the second -30 uses the last 20 and carries 10 to health, leaving
		// 90.
		GameController.Instance.HitPlayer(-30, "test");
		Assert.Equal((20f, 100f), (data.armorCurrent, data.healthCurrent));
		GameController.Instance.HitPlayer(-30, "test");
		Assert.Equal(90, data.healthCurrent);
		Do("wait 0.1");
		Assert.Equal("90/100", Text("HealthBar"));
		// A positive TakeDamage raises health from 90 to 100 and stops at the maximum.
		data.TakeDamage(50);
		Assert.Equal(100, data.healthCurrent);
		// With no armor left, -99 leaves 1 health and the game runs on; the next -1 reaches 0 and
		// ends it.
		GameController.Instance.HitPlayer(-99, "test");
		Assert.True(GameController.Instance.isGame);
		GameController.Instance.HitPlayer(-1, "test");
		Assert.False(GameController.Instance.isGame);
	}

	[Fact]
	public void AKilledDummyPlaysItsDeathAndGoesTwoSecondsLater()
	{
		Mission mission = Play("Training", 1);
		Enemy dummy = mission.enemies[0];
		dummy.Hit(30);
		Assert.Contains("animation death", output.ToString());
		Do("wait 1.9");
		// Unity's bool conversion of Object turns false once the object is destroyed, so this
		// tracks its removal 2 s after the kill.
		Assert.True(dummy);
		Do("wait 0.2");
		Assert.False(dummy);
		Assert.Equal(2, mission.enemies.Count);
	}

	[Fact]
	public void TheRadarShowsNearObjectsByTheirOffsetFromThePlayer()
	{
		Mission mission = Play("Training", 1);
		Do("wait 0.1");
		Radar radar = Get<Radar>("Radar");
		Assert.Equal(4, radar.icons.Count);
		// Of the four icons, only one is active at the start.
		Assert.Single(radar.icons, icon => icon.gameObject.activeSelf);
		Transform dummy = mission.enemies[0].transform;
		dummy.position = Player.position + new Vector3(10, 0, 20);
		Do("wait 0.1");
		Transform icon = radar.icons[Array.IndexOf(radar.objects, dummy.GetComponent<RadarObject>())];
		Assert.True(icon.gameObject.activeSelf);
		// The offset (10, 0, 20) becomes (-5, -10, 0): each is halved and negated, and z goes to
		// y.
		Assert.Equal(new Vector3(-5, -10, 0), icon.localPosition);
	}

	[Fact]
	public void TheMapPlacesAnIconForEachRadarObjectEachTimeItOpens()
	{
		Mission mission = Play("Training", 1);
		Do("click Map SetActive true", "click Map SetActive false");
		mission.enemies[0].Hit(100);
		// The kill, the wait, which removes the body, and the added dummy change the objects
		// between openings.
		Do("wait 2.5", "click Map SetActive true", "click Map SetActive false");
		GameController.Instance.enemyManager.CreateEnemy(EnemyManager.EnemyType.Dummy, Player);
		Do("click Map SetActive true");
		Transform map = Get("Map").transform;
		RadarObject[] objects = UnityEngine.Object.FindObjectsOfType<RadarObject>();
		// After a kill and an added dummy there are still four children, one per current
		// RadarObject in FindObjectsOfType order, so opening the map adds none.
		Assert.Equal(4, map.childCount);
		for (int i = 0; i < 4; i++)
		{
			Assert.True(map.GetChild(i).gameObject.activeSelf);
			Assert.Equal(Get<MapPointHolder>("Map").GlobalToMap(objects[i].transform.position), map.GetChild(i).localPosition);
		}
	}

	[Fact]
	public void AdsShowOnEveryFifthMapThirdPauseWinOrLossAndThreeSecondsAfterEveryThirdPurchase()
	{
		Start("money=30000");
		// Four map openings show no ad, and the fifth, after a rebuild, shows one, so the count
		// survives Unload and Build.
		Do("click GameController ADSCounter map", "click GameController ADSCounter map", "click GameController ADSCounter map", "click GameController ADSCounter map");
		Assert.Equal(0, Ads);
		Engine.Unload();
		Host.Build();
		Do("click GameController ADSCounter map");
		Assert.Equal(1, Ads);
		Do("click GameController ADSCounter pause", "click GameController ADSCounter pause");
		Assert.Equal(1, Ads);
		// The third pause and a win or loss each show an ad, making three in all.
		Do("click GameController ADSCounter pause", "click GameController ADSCounter winlose");
		Assert.Equal(3, Ads);
		// The ad comes 3 s after the third purchase: none at 2.9 s, one by 3.1 s.
		Do("click HealthStatButton UpgradeStats health", "click HealthStatButton UpgradeStats health", "click HealthStatButton UpgradeStats health", "wait 2.9");
		Assert.Equal(3, Ads);
		Do("wait 0.2");
		Assert.Equal(4, Ads);
	}

	[Fact]
	public void TheGoogleVersionsObjectsShowAndTheAmazonOnesHide()
	{
		Start();
		Assert.True(Shown("GoogleButton") && !Shown("AmazonButton"));
	}

	[Fact]
	public void TheYouTubeButtonHandsTheChannelToThePlatform()
	{
		Start();
		Do("click YouTubeButton OpenUrlYouTube");
		// The OpenURL stub prints the address, and only its channel prefix is checked.
		Assert.Contains("open url https://www.youtube.com/channel/", output.ToString());
	}

	[Fact]
	public void TheResizerSpreadsButtonsByTheScreensAspectAgainOnU()
	{
		Start();
		// At 1280×720 the x is 100 × (16/9) / (4/3), about 133.33; at 960 wide the aspect is 4/3,
		// so it comes back to 100 after U and a frame.
		Assert.Equal(100 * (1280 / 720f) / (4 / 3f), Get("FireButton").transform.position.x, 3);
		Screen.width = 960;
		Do("key U", "wait 0.02");
		Assert.Equal(100, Get("FireButton").transform.position.x, 3);
	}

	[Fact]
	public void TheMenuButtonsShowWhileAMenuIsOpen()
	{
		Play("Training", 1);
		Do("wait 0.1");
		Assert.False(Shown("MenuButton1") || Shown("MenuButton2"));
		Do("click Map SetActive true", "wait 0.1");
		Assert.True(Shown("MenuButton1") && Shown("MenuButton2"));
	}

	[Fact]
	public void TheOptimizerSwitchesTreesByTheirDistance()
	{
		Start();
		Assert.True(Shown("TreeNear") && !Shown("TreeFar"));
		// Moving the player about 400 away makes the optimizer swap the near tree for the far one
		// on the next frame.
		Player.position = new Vector3(300, 0, 290);
		Do("wait 0.1");
		Assert.True(!Shown("TreeNear") && Shown("TreeFar"));
	}

	[Fact]
	public void SpawnRandomPutsOneOfItsPropsOnItsSpot()
	{
		Start();
		Transform spot = Get("PropSpot").transform;
		Assert.Equal(1, spot.childCount);
		Assert.Matches("^Prop[AB]\\(Clone\\)$", spot.GetChild(0).name);
		// The seeded Random fixes which prop appears, but either one is accepted, provided it is
		// at the spot's position.
		Assert.Equal(spot.position, spot.GetChild(0).position);
	}

	[Fact]
	public void TheHeadParticleTurnsAgainstItsParentsYaw()
	{
		Start();
		Get<Hover>("Player").head.localRotation = Quaternion.Euler(0, 30, 0);
		Do("wait 0.1");
		// A local yaw of 30° gives a start rotation of -30° in radians, about -0.5236, checked to
		// three decimals.
		Assert.Equal(-30 * Mathf.Deg2Rad, Get<ParticleSystem>("HeadParticle").startRotation, 3);
	}
}
