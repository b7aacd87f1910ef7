/*
 * Builds each scene as a tree of GameObjects in code. Load destroys the old roots, clears the
 * shared lists, then between Engine.BeginScene and Engine.EndScene builds either the loading
 * screen or, through BuildGame and its helpers, the game. Every script added through Add or Script
 * is recorded, so once all explicit wiring is done Fill can give each still-null public field a
 * placeholder; Fill skips fields already set, so it must run after the wiring. Objects built off
 * are collected in builtOff and cover pairs in covers, which the host reads to list switched-on
 * markers and to refuse presses on covered buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The game's two scenes, built in code the way the Unity scenes hold them: scene 0 the loading screen, scene 1 the
/// game. Explicit wiring only where objects are shared or a script needs a given object; Fill gives every other public
/// field of a script a blank placeholder, as an unassigned slot in the editor would hold one.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Order matters: Load treats index 0 as the loading screen and any other index as the game,
	/// and the host passes this list to SceneManager as the scene names.
	/// </summary>
	public static readonly List<string> names = new List<string> { "Loading", "Game" };

	/// <summary>
	/// Fill and Placeholder compare against this assembly to tell the game's own fields and
	/// serializable classes from engine ones; BuildScreens and Buildings also look types up in it
	/// by name.
	/// </summary>
	static readonly Assembly game = typeof(MainMenu).Assembly;
	/// <summary>
	/// Every component added through Script, in creation order; Load fills each one once the scene
	/// is built and clears the list before the next build.
	/// </summary>
	static readonly List<Component> scripts = new List<Component>();
	// Built active so Awake sets their instance (read before they are first shown), hidden once the scene is up.
	static readonly List<GameObject> wakeThenHide = new List<GameObject>();
	// Objects the scene builds switched off: what a script shows when they are on.
	public static readonly HashSet<GameObject> builtOff = new HashSet<GameObject>();
	// What the screens lay over buttons: while a cover is active, nothing under the object it lies on can be pressed.
	public static readonly List<(GameObject cover, Transform under)> covers = new List<(GameObject, Transform)>();

	/// <summary>
	/// The race index used throughout: race flags, the first 25 building prefabs (five per race),
	/// the race buttons and the kingdom marker count all follow this order, so Undead is race 3 and
	/// Mech race 4.
	/// </summary>
	static readonly string[] races = { "Marsh", "Giants", "Magma", "Undead", "Mech" };
	/// <summary>
	/// Each name forms InitiateGame's Intro_ and Objective_ field names, its Start handler, and
	/// (ignoring case) a MainMenu field; for a name with no such field, GetField returns null and
	/// the next SetValue throws.
	/// </summary>
	static readonly string[] maps = { "AncientRuins", "MoltenCore", "SaharaDesert", "BlackheartsPearl", "Graveyard", "LostCityOfAtlantis", "CanyonsOfTime", "MechazoneCity", "Goldenvale" };
	/// <summary>
	/// Parallel to maps by index; Graveyard's slot is null, so that map gets no objective object.
	/// </summary>
	static readonly Type[] objectives = { typeof(AztecRuinsMapObjective), typeof(MoltenCoreMapObjective), typeof(SaharaMapObjective), typeof(BlackHeartsPearlMapObjective), null, typeof(LostCityOfAtlantisObjective), typeof(CanyonsOfTimeObjective), typeof(MechazoneCityObjective), typeof(GoldenvaleObjective) };
	static readonly string[] trees = { "Attack", "Fortification", "Survival" };
	/// <summary>
	/// Differs from races where the evolution type names do (Giant here, Giants there);
	/// BuildScreens joins each with a tree name, for example GiantEvolution_Attack.
	/// </summary>
	static readonly string[] treeRaces = { "Marsh", "Giant", "Magma", "Undead", "Mech" };
	// Talent shown on each slot of an evolution tree (slot 2 holds talent 3, and so on), as UpdateTreeDisplay pairs them.
	static readonly int[] talentAtSlot = { 0, 1, 3, 2, 4, 5, 6, 7, 8, 11, 9, 10, 13, 14, 12, 15, 16, 17 };

	// How many entries each list holds: the counts the scripts index.
	static readonly Dictionary<string, int> counts = new Dictionary<string, int>
	{
		{ "Selectors", 18 }, { "CostLabels", 18 }, { "Locks", 18 }, { "Inactive", 18 },
		{ "RankedPlayerEasySprite", 7 }, { "RankedPlayerMediumSprite", 7 }, { "RankedPlayerHardSprite", 7 },
		{ "ShieldRank", 6 }, { "rankPoints", 10 }, { "playerNames", 10 },
		{ "playerRace", 5 }, { "enemyRace", 5 }, { "Player", 5 }, { "Enemy", 5 }, { "selectors", 5 }, { "buildEffects", 5 },
		{ "GemSelections", 4 }, { "GoldSelections", 4 },
		{ "buildingIcons", 10 }, { "buildingCosts", 10 }, { "selections", 10 }, { "AllBuildings", 29 }, { "tooltips", 29 },
		{ "shopItems", 28 },
	};

	/// <summary>
	/// Each old root is switched off before Destroy, so nothing from the previous scene counts as
	/// active while the new one is built, whatever the timing of Destroy.
	/// </summary>
	public static void Load(int index)
	{
		foreach (GameObject go in Engine.AllObjects)
		{
			if (go.transform.parent == null)
			{
				go.SetActive(false);
				Object.Destroy(go);
			}
		}
		// Cleared before building, so builtOff and covers describe only the new scene.
		scripts.Clear();
		wakeThenHide.Clear();
		builtOff.Clear();
		covers.Clear();
		Engine.BeginScene();
		if (index == 0)
			Add<LoadingScreen>("LoadingScreen", null);
		else
			BuildGame();
		// Runs only after all explicit wiring, because Fill leaves set fields alone; it iterates a
		// copy of the list.
		foreach (Component c in scripts.ToArray())
			Fill(c);
		Engine.EndScene();
		// Hidden only after EndScene, so these stay active through the scene's start-up; they were
		// built active, so they are not in builtOff.
		foreach (GameObject go in wakeThenHide)
			go.SetActive(false);
	}

	/// <summary>
	/// Singletons come first because the builders after them take these objects as arguments and
	/// store them in other scripts' fields.
	/// </summary>
	static void BuildGame()
	{
		Add<SaveLoadHandler>("SaveLoadHandler", null);
		Music music = Add<Music>("Music", null);
		// Each GameObject field of Music gets a child with an AudioSource, named after the field;
		// the host's Show lists the active children as the playing track.
		foreach (FieldInfo f in typeof(Music).GetFields())
		{
			if (f.FieldType == typeof(GameObject))
				f.SetValue(music, With<AudioSource>(f.Name, music.transform, false).gameObject);
		}
		Script<BackgroundMusic>(With<AudioSource>("BackgroundMusic", null).gameObject);
		RaceData raceData = Add<RaceData>("RaceData", null);
		Transform land = Obj("Land", null).transform;
		// Built off, so every prefab placed under it is inactive in the hierarchy: the host's
		// Target skips it and a button on it is refused as not shown.
		Transform prefabs = Obj("Prefabs", null, false).transform;

		Transform canvas = With<Canvas>("Canvas", null).transform;
		Currency currency = Add<Currency>("Currency", canvas);
		InitiateGame ig = Add<InitiateGame>("InitiateGame", null);
		ConstructBuilding cb = Add<ConstructBuilding>("ConstructBuilding", null);
		Victory victory = Add<Victory>("Victory", null);
		// Both dialogs are built off and so recorded in builtOff; as direct children of the
		// canvas, Show lists either as a window once a script switches it on.
		victory.DefeatDialog = Obj("VictoryDialog", canvas, false);
		Defeat defeat = Add<Defeat>("Defeat", null);
		defeat.DefeatDialog = Obj("DefeatDialog", canvas, false);
		Add<AskForReview>("AskForReview", null);
		Transform lives = Obj("Lives", canvas).transform;
		ig.livesPlayer = Obj("LivesPlayer", lives);
		ig.livesEnemy = Obj("LivesEnemy", lives);
		// These two Texts are handed to the life checkers in BuildBattlefield.
		Text playerLives = With<Text>("Text", ig.livesPlayer.transform);
		Text enemyLives = With<Text>("Text", ig.livesEnemy.transform);
		ig.currencyHolder = currency.gameObject;

		foreach (Type t in new[] { typeof(EndgameStats), typeof(RewardDialog), typeof(RankedDialog), typeof(MapStrengthWeakness) })
			wakeThenHide.Add(Add(t, t.Name, canvas).gameObject);

		MainMenu menu = BuildMainMenu(canvas, land, raceData, ig, music);
		BuildScreens(canvas, ig, menu);
		BuildKit(canvas, prefabs);
		BuildBattlefield(ig, cb, prefabs, playerLives, enemyLives);
		BuildEffects(canvas);
	}

	static MainMenu BuildMainMenu(Transform canvas, Transform land, RaceData raceData, InitiateGame ig, Music music)
	{
		MainMenu menu = Add<MainMenu>("MainMenu", canvas);
		menu.Land = land;
		menu.backgrounds = new List<GameObject>();
		for (int i = 0; i < 3; i++)
			menu.backgrounds.Add(With<Image>("Background" + i, menu.transform).gameObject);
		menu.tutorial = Obj("Tutorial", canvas, false);
		// Persistent listeners let the host's Press find these buttons by target and method name,
		// so a call to MainMenu.QuickMatch becomes a click on this button.
		Wire(Obj("QuickMatchButton", menu.transform), menu, "QuickMatch");
		Wire(Obj("RankedButton", menu.transform), menu, "RankedGame");
		// The video button, under its cooldown cover.
		Ads ads = Add<Ads>("Ads", menu.transform);
		// Built off; while ads.unavailable is active, the host refuses a press on this button
		// because of the cover recorded below.
		ads.AdVideoButton = Wire(Obj("AdVideoButton", ads.transform, false), ads, "AD_VIDEO_BUTTON").gameObject;
		ads.unavailable = Obj("unavailable", ads.transform, false);
		Cover(ads.unavailable, ads.AdVideoButton);
		MusicToggle musicToggle = Add<MusicToggle>("MusicToggle", menu.transform);
		// The host's Call flips this Toggle instead of invoking a handler with no arguments; the
		// listener then runs AdjustMusicVolume and ignores the new value.
		Toggle toggle = musicToggle.gameObject.AddComponent<Toggle>();
		toggle.onValueChanged.AddListener(on => musicToggle.AdjustMusicVolume());

		// The race picker a new player gets: the evolution screen's race purchase on its own window.
		EvolutionScreen picker = Add<EvolutionScreen>("NewPlayerSelectRace", canvas, false);
		menu.newPlayerSelectRace = picker.gameObject;
		// While the picker is active it covers the whole menu object, so no button under the menu
		// can be pressed.
		Cover(picker.gameObject, menu.gameObject);

		AncientRuins_IntroAnim intro = Add<AncientRuins_IntroAnim>("MapIntro", canvas, false);
		// One intro object is shared by the menu and InitiateGame.
		menu.MapIntro = ig.MapIntro = intro.gameObject;
		Button exit = Wire(Obj("ExitButton", intro.transform, false), ig, "HideAll");
		// Press matches a button when any one of its persistent listeners names the handler, so a
		// call to either HideAll or SetMusic_MainTheme can click this button and run both.
		exit.onClick.AddPersistentListener(music, "SetMusic_MainTheme");
		ig.ExitButton = exit.gameObject;
		Dropdown difficulty = With<Dropdown>("Difficulty", intro.transform);
		foreach (string level in new[] { "Recruit", "Normal", "Veteran", "Elite" })
			difficulty.options.Add(new Dropdown.OptionData(level));
		// A change passes the option index to SetDifficulty: 0 for Recruit up to 3 for Elite.
		difficulty.onValueChanged.AddListener(ig.SetDifficulty);
		Script<PreserveDifficulty>(difficulty.gameObject);
		RaceSelector raceSelector = Add<RaceSelector>("RaceSelection", intro.transform);
		for (int i = 0; i < races.Length; i++)
		{
			// A copy per iteration: a for loop shares one variable, so without it every lambda
			// would see the final value.
			int race = i;
			Clickable(races[i], raceSelector.transform, () => raceData.SelectRace(race));
		}
		for (int i = 0; i < maps.Length; i++)
		{
			// For map i the window fills Intro_<map> on InitiateGame and the MainMenu field of
			// that name; index 1, for example, gives Intro_MoltenCore and a Play button wired to
			// StartMoltenCore.
			GameObject window = Obj("Intro_" + maps[i], intro.transform, false);
			typeof(InitiateGame).GetField("Intro_" + maps[i]).SetValue(ig, window);
			typeof(MainMenu).GetField(maps[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).SetValue(menu, window);
			Wire(Obj("Play", window.transform), ig, "Start" + maps[i]);
		}
		menu.RankedWindows = ig.RankedWindows = Obj("RankedWindows", intro.transform, false);
		menu.RankedEnemyPlayerSelectionWindow = Obj("RankedEnemyPlayerSelectionWindow", menu.RankedWindows.transform, false);
		for (int i = 0; i < 3; i++)
		{
			int opponent = i;
			// Plain listeners, which Press cannot see, so a call to SelectPlayerForRanked invokes
			// the method directly.
			Clickable("Opponent" + i, menu.RankedEnemyPlayerSelectionWindow.transform, () => menu.SelectPlayerForRanked(opponent));
		}
		return menu;
	}

	static void BuildScreens(Transform canvas, InitiateGame ig, MainMenu menu)
	{
		Add<EvolutionScreen>("EvolutionScreen", canvas, false);
		for (int r = 0; r < treeRaces.Length; r++)
		{
			foreach (string tree in trees)
				BuildTree(game.GetType(treeRaces[r] + "Evolution_" + tree), canvas);
		}
		Add<LivesGoldUpgrades>("LivesGoldUpgrades", canvas, false);
		Add<RankedScreen>("RankedScreen", canvas, false);
		ProfileScreen profile = Add<ProfileScreen>("ProfileScreen", canvas, false);
		profile.leaderboardWindow = Obj("leaderboardWindow", profile.transform);
		Add<ProfileStats>("ProfileStats", canvas, false);
		MapStats mapStats = Add<MapStats>("MapStats", canvas, false);
		mapStats.mapDropdown = With<Dropdown>("mapDropdown", mapStats.transform);
		foreach (string map in maps)
			mapStats.mapDropdown.options.Add(new Dropdown.OptionData(map));
		// One option per map in maps order; any change redraws the stats.
		mapStats.mapDropdown.onValueChanged.AddListener(i => mapStats.DisplayText());
		Shop shop = Add<Shop>("Shop", canvas, false);
		Add<ShopDeals>("ShopDeals", shop.transform);
		BetWindow bets = Add<BetWindow>("BetWindow", canvas, false);
		BrawlBuildingSelector draft = Add<BrawlBuildingSelector>("BrawlBuildingSelector", canvas, false);
		draft.BetWindow = bets.gameObject;
		// The only listener is SetActive(true) on the draft window, so the host's open command
		// finds this button through Press with alone set.
		Wire(Obj("BrawlButton", menu.transform), draft.gameObject, "SetActive", true);
		// The draft's start, greyed out until five buildings are drafted, starts the brawl and closes the draft.
		Button start = Wire(Obj("StartButton", draft.transform), draft, "StartGame");
		start.onClick.AddPersistentListener(menu, "Brawl");
		start.onClick.AddPersistentListener(draft.gameObject, "SetActive", false);
		draft.GreyOut = Obj("GreyOut", draft.transform, false);
		// While GreyOut is on, the host refuses a press on StartButton and prints the refusal.
		Cover(draft.GreyOut, start.gameObject);
		ig.StartingGold = Add<StartingGoldGenerator>("StartingGoldGenerator", canvas, false).gameObject;
	}

	// A talent tree: its cost labels (a Text each), a button per slot under an object named after the talent it holds,
	// as Select reads them, each under its lock, and the evolve button.
	static void BuildTree(Type type, Transform canvas)
	{
		Component tree = Add(type, type.Name, canvas, false);
		List<GameObject> costLabels = new List<GameObject>();
		for (int i = 0; i < talentAtSlot.Length; i++)
			costLabels.Add(With<Text>("CostLabels" + i, tree.transform, false).gameObject);
		// Set by reflection on the concrete tree type, so each tree type needs public CostLabels,
		// Locks and EvolveButton fields; being set here, Fill leaves them as they are.
		type.GetField("CostLabels").SetValue(tree, costLabels);
		List<GameObject> locks = new List<GameObject>();
		for (int slot = 0; slot < talentAtSlot.Length; slot++)
		{
			// Slot s's button is named s under an object named for its talent: slot 2 lands at 3/2
			// and slot 9 at 11/9, the path the host takes as Select's GameObject argument.
			Button node = With<Button>(slot.ToString(), Obj(talentAtSlot[slot].ToString(), tree.transform).transform);
			// Each button passes its own object to Select, so Press matches the button by that
			// object as well as by the method name.
			node.onClick.AddPersistentListener(tree, "Select", node.gameObject);
			locks.Add(Obj("Locks" + slot, tree.transform, false));
			// Lock s covers only slot s's button, which stays unpressable while the lock is on.
			Cover(locks[slot], node.gameObject);
		}
		type.GetField("Locks").SetValue(tree, locks);
		type.GetField("EvolveButton").SetValue(tree, Wire(Obj("EvolveButton", tree.transform, false), tree, "Evolve").gameObject);
	}

	static void BuildKit(Transform canvas, Transform prefabs)
	{
		Transform kit = Obj("Kit", canvas).transform;
		PopupOpener popupOpener = Add<PopupOpener>("PopupOpener", kit);
		// The popup prefabs sit under the inactive Prefabs root, with their scripts put on the
		// prefab object itself.
		popupOpener.popupPrefab = Obj("Popup", prefabs);
		Script<Popup>(popupOpener.popupPrefab);
		Script<MuteBackgroundMusic>(popupOpener.popupPrefab);
		PlayPopupOpener playOpener = Add<PlayPopupOpener>("PlayPopupOpener", kit);
		playOpener.starsObtained = 2;
		playOpener.popupPrefab = Obj("PlayPopup", prefabs);
		PlayPopup playPopup = Script<PlayPopup>(playOpener.popupPrefab);
		for (int i = 0; i < 3; i++)
			playPopup.stars.Add(Obj("Star" + i, playPopup.transform, false));
		// Matches names[1], the game scene.
		Add<SceneTransition>("SceneTransition", kit).scene = "Game";
		AnimatedButton button = Script<AnimatedButton>(With<Animator>("AnimatedButton", kit).gameObject);
		button.onClick.AddListener(() => Debug.Log("Button clicked"));
		Add<Ricimi.SpinWheel>("SpinWheel", kit).AnimationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	}

	static void BuildBattlefield(InitiateGame ig, ConstructBuilding cb, Transform prefabs, Text playerLives, Text enemyLives)
	{
		GameObject field = Obj("Battlefield", null, false);
		Transform t = field.transform;
		ig.Battlefield = field;

		Transform lanes = Obj("Lanes", t).transform;
		PlayerBase playerBase = Add<PlayerBase>("PlayerBase", lanes);
		GameObject enemyBase = Obj("EnemyBase", lanes);
		for (int i = 0; i < 12; i++)
			Tile(i, playerBase.transform, 2 + 2 * (i % 4));
		// The selection image goes under the first player tile; the index -1 selects no building.
		cb.selectionLocation = playerBase.transform.GetChild(0);
		cb.buildingToBuildIndex = -1;
		ComputerPlayer computer = Add<ComputerPlayer>("ComputerPlayer", null, false);
		computer.tiles = new List<GameObject>();
		for (int i = 0; i < 12; i++)
			computer.tiles.Add(Tile(i, enemyBase.transform, 58 - 2 * (i % 4)));

		// Each lane ends in a base at either side; the second checker just behind it catches a unit that stepped
		// past the first between two checks.
		GameObject[] playerHearts = new GameObject[3];
		GameObject[] enemyHearts = new GameObject[3];
		for (int lane = 0; lane < 3; lane++)
		{
			playerHearts[lane] = Obj("PlayerHeart" + (lane + 1), lanes);
			enemyHearts[lane] = Obj("EnemyHeart" + (lane + 1), lanes);
			for (int j = 0; j < 2; j++)
			{
				DamagePlayer dp = Add<DamagePlayer>("DamagePlayer" + lane + (j == 0 ? "" : "b"), lanes);
				// Lane l's checkers sit at x -2 and -4 on the player's side and 62 and 64 on the
				// enemy's, at y = 10*l; lane 2 gives DamagePlayer2 at (-2, 20) and DamagePlayer2b
				// at (-4, 20).
				dp.transform.localPosition = new Vector3(-2 - 2 * j, 10 * lane, 0);
				dp.playerLifeLabel = playerLives;
				dp.heart = playerHearts[lane];
				DamageEnemy de = Add<DamageEnemy>("DamageEnemy" + lane + (j == 0 ? "" : "b"), lanes);
				de.transform.localPosition = new Vector3(62 + 2 * j, 10 * lane, 0);
				de.enemyLifeLabel = enemyLives;
				de.heart = enemyHearts[lane];
			}
		}

		ig.Maps = new List<GameObject>();
		for (int i = 0; i < maps.Length; i++)
		{
			// Every map gets its own SetLaneSize sharing the same bases and hearts, added to Maps
			// in maps order.
			SetLaneSize size = Add<SetLaneSize>("Map_" + maps[i], t, false);
			ig.Maps.Add(size.gameObject);
			size.playerBase = (RectTransform)playerBase.transform;
			size.enemyBase = (RectTransform)enemyBase.transform;
			size.width = 500;
			size.height = 350;
			size.PlayerHeart1 = playerHearts[0];
			size.PlayerHeart2 = playerHearts[1];
			size.PlayerHeart3 = playerHearts[2];
			size.EnemyHeart1 = enemyHearts[0];
			size.EnemyHeart2 = enemyHearts[1];
			size.EnemyHeart3 = enemyHearts[2];
			// The lane-size object is already added, so Maps keeps nine entries in step with maps
			// even where the objective is skipped.
			if (objectives[i] == null)
				continue;
			Component objective = Add(objectives[i], objectives[i].Name, t, false);
			typeof(InitiateGame).GetField("Objective_" + maps[i]).SetValue(ig, objective.gameObject);
			if (objective is CanyonsOfTimeObjective canyons)
				canyons.land = t;
		}

		cb.buildingWindow = BuildingWindow(t);
		cb.selectionImage = Obj("SelectionImage", cb.selectionLocation);
		Add<Upgrades>("Upgrades", t);
		Add<EnemyPlayerNameInGame>("EnemyPlayerName", t);

		GameEngine engine = Add<GameEngine>("GameEngine", null, false);
		engine.coinSpawnArea = Obj("CoinSpawnArea", t);
		((RectTransform)engine.coinSpawnArea.transform).sizeDelta = new Vector2(40, 20);
		engine.coinSpawnArea.transform.localPosition = new Vector3(20, 25, 0);
		UnitEngine units = Add<UnitEngine>("UnitEngine", null, false);
		ig.gameEngine = engine.gameObject;
		ig.unitEngine = units.gameObject;
		ig.computerPlayer = computer.gameObject;

		// A coin's button collects it and hides it.
		CoinSingle coin = Add<CoinSingle>("Coin", prefabs);
		// The coin's own button carries both listeners, so a call to CoinSingle.CollectCoin
		// presses it and the coin also hides.
		Wire(coin.gameObject, coin, "CollectCoin").onClick.AddPersistentListener(coin.gameObject, "SetActive", false);
		engine.singleCoin = coin.gameObject;
		CoinPile pile = Add<CoinPile>("CoinPile", prefabs);
		Wire(pile.gameObject, pile, "CollectCoin").onClick.AddPersistentListener(pile.gameObject, "SetActive", false);
		engine.pileOfCoins = pile.gameObject;
		foreach (string effect in new[] { "stormStrikeAnim", "immolation", "SecondWind", "damage", "death", "deathEnemy" })
			typeof(UnitEngine).GetField(effect).SetValue(units, Obj(effect, prefabs));
		units.spaceMech = CreaturePrefab("SpaceMech", prefabs, 4, 600).gameObject;
		units.mechLightning = CreaturePrefab("MechLightning", prefabs, 4, 100).gameObject;
		Script<Ability_MechLightning>(units.mechLightning);
		// With race 2 and cost 300 this starts at 400 hitpoints and 25 damage before the
		// projectile settings below.
		Creature fireball = CreaturePrefab("Fireball", prefabs, 2, 300);
		fireball.projectile = true;
		fireball.range = 3;
		fireball.speed = 0.6f;
		units.fireball = fireball.gameObject;
		cb.buildingPrefabs = Buildings(prefabs, units);
	}

	static GameObject Tile(int i, Transform side, float x)
	{
		BuildingLocation tile = Add<BuildingLocation>(i.ToString(), side);
		// Integer division puts tiles 0 to 3 at y 0, 4 to 7 at y 10 and 8 to 11 at y 20.
		tile.transform.localPosition = new Vector3(x, 10 * (i / 4), 0);
		return tile.gameObject;
	}

	// The build menu: a panel per race (child index = race index) and one for a brawl's draft, each with five
	// buttons whose sibling index is the building's place in its race.
	static GameObject BuildingWindow(Transform parent)
	{
		ShowCorrectBuildingPanel window = Add<ShowCorrectBuildingPanel>("BuildingWindow", parent, false);
		List<GameObject> panels = new List<GameObject>();
		foreach (string race in new[] { "Marsh", "Giants", "Magma", "Undead", "Mech", "Brawl" })
		{
			GameObject panel = Obj(race, window.transform, false);
			panels.Add(panel);
			for (int b = 0; b < 5; b++)
			{
				Image icon = With<Image>(race + "Building" + b, panel.transform);
				BuildingToBuild select = Script<BuildingToBuild>(icon.gameObject);
				// A plain listener, so the host reaches SelectBuilding through a direct call
				// rather than through Press.
				icon.gameObject.AddComponent<Button>().onClick.AddListener(select.SelectBuilding);
			}
		}
		window.Marsh = panels[0];
		window.Giants = panels[1];
		window.Magma = panels[2];
		window.Undead = panels[3];
		window.Mech = panels[4];
		window.Brawl = panels[5];
		BrawlBuildingWindow brawl = Script<BrawlBuildingWindow>(panels[5]);
		// The Brawl panel's five icons are its first five children, in the order the loop above
		// made them.
		brawl.building1 = panels[5].transform.GetChild(0).GetComponent<Image>();
		brawl.building2 = panels[5].transform.GetChild(1).GetComponent<Image>();
		brawl.building3 = panels[5].transform.GetChild(2).GetComponent<Image>();
		brawl.building4 = panels[5].transform.GetChild(3).GetComponent<Image>();
		brawl.building5 = panels[5].transform.GetChild(4).GetComponent<Image>();
		return window.gameObject;
	}

	// ConstructBuilding's 29 building prefabs: race r's building b at 5r + b, then the brawl-only ones (25 to 28).
	// Each has its spawner, its structure (the building's own body) and a creature prefab whose stats grow with the building's cost.
	static List<GameObject> Buildings(Transform prefabs, UnitEngine units)
	{
		List<GameObject> buildings = new List<GameObject>();
		Creature[] creatures = new Creature[29];
		for (int i = 0; i < 29; i++)
		{
			// Below 25, race is i / 5 and the name is race plus i % 5 + 1, so i = 13 gives Magma4;
			// from 25, race is i - 25 and the name Champion plus i - 24, so i = 27 gives Champion3
			// of race 2.
			int race = i < 25 ? i / 5 : i - 25;
			// BrawlBuildingSelector.costs needs at least 29 entries, one per building index.
			int cost = BrawlBuildingSelector.costs[i];
			string name = i < 25 ? races[race] + (i % 5 + 1) : "Champion" + (i - 24);
			creatures[i] = CreaturePrefab(name, prefabs, race, cost);

			SpawnCreature building = Add<SpawnCreature>(name + "Building", prefabs);
			building.creature = creatures[i].gameObject;
			// Cost 300 gives an interval of 7 and, below, a structure of 400 + 600 = 1000
			// hitpoints.
			building.spawnInterval = 5f + cost / 150f;
			building.cost = cost;
			building.buildingIndex = i;
			Creature structure = Script<Creature>(building.gameObject);
			With<Image>("Glow", building.transform);
			structure.hitpoints = structure.currentHitPoints = 400 + 2 * cost;
			structure.attackCooldown = 1f;
			structure.Attack = new List<string> { "Attack_1" };
			Race(structure, race);
			building.structure = structure;
			buildings.Add(building.gameObject);
		}

		// Indexes follow 5r + b: creatures[1] is Marsh2, creatures[14] is Magma5, which carries
		// both SuicideBomber and SecondWind, and creatures[22] is Mech3.
		Script<Ability_HealingAura>(creatures[1].gameObject);
		Script(game.GetType("Ability_Evolution"), creatures[2].gameObject);
		// Marsh building 5's toads come with the match's SummonToad upgrade.
		Ability_Toads toads = Script<Ability_Toads>(creatures[4].gameObject);
		// Its spawn is Marsh1's creature.
		toads.CreatureToSpawn = creatures[0].gameObject;
		toads.enabled = false;
		Script<Ability_Charge>(creatures[6].gameObject).range = 5f;
		Ability_StormStrike storm = Script<Ability_StormStrike>(creatures[7].gameObject);
		storm.Cooldown = 5f;
		storm.lightningAnim = units.stormStrikeAnim;
		Script<Ability_Enrage>(creatures[8].gameObject);
		Script<Ability_SuicideBomber>(creatures[11].gameObject).damage = 150;
		Script<Ability_Immolation>(creatures[12].gameObject).damageAmount = 40;
		Script<Ability_SuicideBomber>(creatures[14].gameObject).damage = 300;
		Script<Ability_SecondWind>(creatures[14].gameObject).magmaGiant = true;
		Script<Ability_Reanimation>(creatures[16].gameObject).ChanceToRessurect = 0.3f;
		Script<Ability_Tunnel>(creatures[17].gameObject).Cooldown = 6f;
		Ability_Summon summon = Script<Ability_Summon>(creatures[18].gameObject);
		summon.cooldown = 8f;
		// Undead4's summon spawns Undead1's creature, index 15.
		summon.CreatureToSpawn = creatures[15].gameObject;
		Script<Ability_MechLightning>(creatures[22].gameObject);
		return buildings;
	}

	// A creature prefab: plain stats from its building's cost, its race flag, a glow Image (its side's colour) and a
	// SkeletonAnimation on a child; an Undead creature carries its demon form, off until it triggers.
	static Creature CreaturePrefab(string name, Transform parent, int race, int cost)
	{
		Creature c = Add<Creature>(name, parent);
		With<Image>("Glow", c.transform);
		c.animation = With<SkeletonAnimation>("Skeleton", c.transform);
		c.animation.gameObject.AddComponent<MeshRenderer>();
		// Cost 200 gives 300 hitpoints and damage 10 + 200/20 = 20; integer division gives cost
		// 219 the same damage.
		c.hitpoints = c.currentHitPoints = 100 + cost;
		c.damage = 10 + cost / 20;
		c.attackCooldown = 1f;
		c.range = 2f;
		c.speed = 0.3f;
		c.animationSpeed = 1f;
		c.Attack = new List<string> { "Attack_1" };
		Race(c, race);
		// The demon form is built off and so recorded in builtOff.
		if (race == 3)
			c.Demon = Add<Ability_DemonForm>("Demon", c.transform, false);
		return c;
	}

	static void Race(Creature c, int race)
	{
		// Exactly one flag is true for race 0 to 4; any other value leaves all five false.
		c.marshType = race == 0;
		c.giantType = race == 1;
		c.magmaType = race == 2;
		c.undeadType = race == 3;
		c.mechType = race == 4;
	}

	static void BuildEffects(Transform canvas)
	{
		Effects effects = Add<Effects>("Effects", canvas);
		Transform t = effects.transform;
		Lightning lightning = Add<Lightning>("Lightning", t);
		lightning.sprite = With<Image>("Flash", lightning.transform);
		Script<FadeInRed>(With<Image>("FadeInRed", t).gameObject).max = 0.6f;
		ParallaxController parallax = Add<ParallaxController>("Parallax", t);
		parallax.middleComponent = Add<ParallaxMiddle>("Middle", parallax.transform).gameObject;
		foreach (string layer in new[] { "closeComponent", "moltenCoreClose", "moltenCoreFar", "graveyardClose", "graveyardFar" })
			typeof(ParallaxController).GetField(layer).SetValue(parallax, Obj(layer, parallax.transform));
		parallax.scroll = With<Scrollbar>("Scroll", parallax.transform);
		// Each scrollbar move reruns Parallax; the new value is ignored by the listener.
		parallax.scroll.onValueChanged.AddListener(value => parallax.Parallax());
		Scroller scroller = Add<Scroller>("Scroller", t);
		scroller.layers = new MeshRenderer[2];
		// Index-matched with layers: layer 0 scrolls at 0.1 and layer 1 at 0.05.
		scroller.scrollSpeed = new[] { 0.1f, 0.05f };
		for (int i = 0; i < 2; i++)
		{
			scroller.layers[i] = With<MeshRenderer>("Layer" + i, scroller.transform);
			// Each layer gets its own material rather than a shared one.
			scroller.layers[i].material = new Material();
		}
		ColorSwapper colors = Script<ColorSwapper>(With<Image>("ColorSwapper", t).gameObject);
		colors.enabledColor = Color.white;
		colors.disabledColor = new Color(0.5f, 0.5f, 0.5f);
		Script<SpriteSwapper>(With<Image>("SpriteSwapper", t).gameObject);
		Add<Show>("Show", t);
		Add<ShowObject>("ShowObject", t);
		Add<PEDestoryTimed>("PEDestoryTimed", t);
		Add<UIComponent>("UIComponent", t);
		Light light = With<Light>("LightFade", t);
		light.intensity = 4f;
		Script<EpicToonFX.ETFXLightFade>(light.gameObject);
		Script<EpicToonFX.ETFXPitchRandomizer>(With<AudioSource>("PitchRandomizer", t).gameObject);
		Add<EpicToonFX.ETFXRotation>("Rotation", t).rotateVector = new Vector3(0, 0, 90);

		Fantasy_Backgrounds_Demo demo = Add<Fantasy_Backgrounds_Demo>("BackgroundsDemo", null);
		foreach (string name in new[] { "Forest", "Desert", "Castle", "Swamp" })
			Obj(name, demo.transform);
	}

	// Building blocks

	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		if (!active)
		{
			go.SetActive(false);
			// The only place builtOff grows; the host uses it to tell objects a script switched on
			// from those built on.
			builtOff.Add(go);
		}
		return go;
	}

	/// <summary>
	/// A new object holding one of the game's scripts, auto-filled with the rest of the scene.
	/// </summary>
	static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return (T)Add(typeof(T), name, parent, active);
	}

	static Component Add(Type type, string name, Transform parent, bool active = true)
	{
		return Script(type, Obj(name, parent, active));
	}

	static T Script<T>(GameObject go) where T : Component
	{
		return (T)Script(typeof(T), go);
	}

	static Component Script(Type type, GameObject go)
	{
		// Recording here is what makes a component subject to Fill; components added through With
		// or AddComponent directly are not filled.
		Component c = go.AddComponent(type);
		scripts.Add(c);
		return c;
	}

	/// <summary>
	/// A new object holding an engine component (Text, Image, AudioSource...).
	/// </summary>
	static T With<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Button Clickable(string name, Transform parent, Action onClick, bool active = true)
	{
		Button button = With<Button>(name, parent, active);
		// A runtime listener, which Press does not see because it reads only persistent listeners.
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// A button wired as in the editor to a target's method with its arguments; the host finds it by them.
	/// </summary>
	static Button Wire(GameObject go, Object target, string method, params object[] arguments)
	{
		Button button = go.AddComponent<Button>();
		// Press compares target, method name and argument sequence, so the arguments given here
		// must equal what the host passes, such as true for SetActive.
		button.onClick.AddPersistentListener(target, method, arguments);
		return button;
	}

	static void Cover(GameObject cover, GameObject under)
	{
		// The host refuses a button when it or any ancestor is this transform and the cover is
		// active, so covering a window covers every button inside it.
		covers.Add((cover, under.transform));
	}

	/// <summary>
	/// Every public field of a script still unset gets what an editor slot would hold: a child object named after the
	/// field (off, for the windows and markers scripts switch on), a child holding the engine component, a blank
	/// asset, a new serializable object, or a list of these with the count the scripts index. Strings and fields typed
	/// as the game's own scripts are left alone.
	/// </summary>
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields declared outside the game assembly, readonly fields and value types are
			// skipped, so inherited engine fields, numbers and structs keep their values.
			if (f.DeclaringType.Assembly != game || f.IsInitOnly || f.FieldType.IsValueType)
				continue;
			// Anything assigned while building wins over a placeholder.
			if (f.GetValue(c) != null)
				continue;
			Type t = f.FieldType;
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				// A list field missing from counts gets 0, an empty array or list.
				int n = Count(f.Name);
				IList list = t.IsArray ? Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					// Entry i is named after the field plus i, for example Locks5, the same names
					// BuildTree uses.
					object item = Placeholder(element, f.Name + i, c.transform);
					if (t.IsArray)
						list[i] = item;
					else
						list.Add(item);
				}
				f.SetValue(c, list);
			}
			else
				f.SetValue(c, Placeholder(t, f.Name, c.transform));
		}
	}

	static int Count(string field)
	{
		if (counts.TryGetValue(field, out int n))
			return n;
		// ProfileScreen's player1Kingdoms to player10Kingdoms: one marker per race.
		if (field.StartsWith("player") && field.EndsWith("Kingdoms") && char.IsDigit(field[6]))
			return races.Length;
		return 0;
	}

	static object Placeholder(Type t, string name, Transform parent)
	{
		if (t == typeof(GameObject))
			return Obj(name, parent, false);
		if (t == typeof(Transform) || t == typeof(RectTransform))
			return Obj(name, parent).transform;
		if (typeof(Component).IsAssignableFrom(t))
			return t.Namespace != null && t.Namespace.StartsWith("UnityEngine") ? Obj(name, parent).AddComponent(t) : null;
		if (typeof(Object).IsAssignableFrom(t))
		{
			// Blank assets are created through a constructor that may be non-public and are named
			// after the field.
			Object asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}
		if (t.Assembly == game && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract)
			return Activator.CreateInstance(t);
		return null;
	}
}
