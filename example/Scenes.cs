// The game's scenes, built as the engine would load them: only the objects, tags, names and
// settings that the scripts look up or hold, with the game's own scripts. No art.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Engine.Load looks a builder up by this name and runs it; level1 and level2 are timed races
	/// of 60 and 90 seconds to win, and freeride passes a timeToWin of 0.
	/// </summary>
	public static void Register()
	{
		Engine.Register("boot", Boot);
		Engine.Register("menu", Menu);
		Engine.Register("levels", Levels);
		Engine.Register("loading", Loading);
		Engine.Register("garage", Garage);
		Engine.Register("cars", CarList);
		Engine.Register("level1", () => Race(false, 60f));
		Engine.Register("level2", () => Race(false, 90f));
		Engine.Register("freeride", () => Race(true, 0f));
	}

	/// <summary>
	/// Scripts are added after this returns, while Engine.Load is still building, so Awaken does
	/// nothing yet; Load wakes the active roots afterwards, and an object made inactive here is
	/// woken only when SetActive(true) is later called on it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.SetParent(parent ? parent.transform : null);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent = null, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Text>();
	}

	static void Boot()
	{
		AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
		// Every network id is set, to the name of its field.
		foreach ( FieldInfo field in typeof(AdsManager).GetFields().Where(f => f.FieldType == typeof(string)) )
		{
			field.SetValue(ads, field.Name);
		}
		// These lines come after the loop so that the values they set replace the field names it
		// wrote into pubLink, bundleVersion and levelName.
		ads.market = Market.GooglePlay;
		ads.pubLink = "https://play.google.com/store/apps/developer?id=Racing+Studio";
		ads.bundleVersion = "1.0";
		ads.adsInMainMenu = ads.adsInGarage = ads.adsInLoading = ads.adsAtPause = ads.adsAtMissionEnd = ads.adsInGame = true;
		ads.delayBetweenAds = 10f;
		ads.autoLoadNextScene = true;
		ads.levelName = "menu";
	}

	static void Menu()
	{
		MainMenuController menu = Obj("MainMenu").AddComponent<MainMenuController>();
		menu.playLevel = "levels";
		menu.freeRideLevel = "freeride";
		menu.garageLevel = "garage";
		menu.bundleIdentifier = "com.example.racing";
		menu.fbLink = "https://www.facebook.com/example.racing";
		menu.menuCanvas = Obj("MenuCanvas");
		// Only the menu canvas is active after the load; these two start hidden and unwoken.
		menu.loadingCanvas = Obj("LoadingCanvas", null, false);
		menu.dialogExit = Obj("DialogExit", null, false);
	}

	static void Levels()
	{
		SelectLevel select = Obj("SelectLevel").AddComponent<SelectLevel>();
		select.loadingLbl = Obj("LoadingLabel");
		select.selectLevelLbl = Obj("SelectLevelLabel");
		select.buttonsPanel = Obj("ButtonsPanel");
		select.level = new[] { Level("level1", "", select.buttonsPanel), Level("level2", "level1", select.buttonsPanel) };
	}

	static SelectLevel.LevelsDefs Level(string name, string openingLevel, GameObject panel)
	{
		SelectLevel.LevelsDefs level = new SelectLevel.LevelsDefs();
		level.name = name;
		level.openingLevel = openingLevel;
		level.btn = Obj(name + "Button", panel);
		level.btn.AddComponent<Button>();
		// The locker is a child of its button, so deactivating the button also hides the locker
		// through activeInHierarchy.
		level.locker = Obj(name + "Locker", level.btn);
		return level;
	}

	static void Loading()
	{
		Obj("LevelLoader").AddComponent<LevelLoader>().readLevelFromPrefs = true;
		Obj("Spinner").AddComponent<Spinner>();
	}

	static void Garage()
	{
		GameObject main = Obj("MAIN", null, true, "MAIN");
		GarageGUIController gui = main.AddComponent<GarageGUIController>();
		gui.selectBtn = Obj("SelectButton");
		gui.priceLbl = Label("PriceLabel").gameObject;
		gui.buyBtn = Obj("BuyButton");
		gui.lockIcon = Obj("LockIcon");
		gui.money = Label("Money");
		gui.noMoney = Obj("NoMoney", null, false);
		// PlayerMoney reaches a GUI only through its own object (SendMessage in Start,
		// GetComponent in AddMoney), so it must sit on MAIN beside GarageGUIController.
		main.AddComponent<PlayerMoney>();
		// Cars(null, 500, 2000) gives Car0 free and unlocked, and Car1 at 500 and Car2 at 2000,
		// both locked, none of them parented.
		main.AddComponent<GarageController>().cars = Cars(null, 500, 2000);
	}

	static void CarList()
	{
		GameObject list = Obj("CarList");
		// Here the prices are 0 and 2000, so Car0 and Car1 are both unlocked and only Car2 is
		// locked; all three are children of CarList.
		Cars(list, 0, 2000);
		list.AddComponent<CarList>();
		Obj("Padlock");
		Obj("Select");
	}

	// Three cars, hidden until shown; a price above 0 locks the car.
	static GameObject[] Cars(GameObject parent, params int[] prices)
	{
		GameObject[] cars = new GameObject[prices.Length + 1];
		for ( int i = 0; i < cars.Length; i++ )
		{
			cars[i] = Obj("Car" + i, parent, false);
			CarLocked carLocked = cars[i].AddComponent<CarLocked>();
			// Car0 is always free, and car i takes prices[i - 1], so n prices give n + 1 cars.
			carLocked.carPrice = ( i == 0 ) ? 0 : prices[i - 1];
			carLocked.carLocked = carLocked.carPrice > 0;
		}
		return cars;
	}

	static void Race(bool freeRide, float timeToWin)
	{
		// The name differs by mode, but the tag is MAIN in both, so a lookup by tag finds this
		// object either way.
		GameObject main = Obj(freeRide ? "MAIN" : "Timer", null, true, "MAIN");
		GUIController gui = main.AddComponent<GUIController>();
		GameObject hud = Obj("HUD");
		gui.messages = Obj("Messages", hud);
		gui.winGui = Obj("WinPanel", hud, false);
		gui.loseGui = Obj("LosePanel", hud, false);
		gui.loseMsg = Label("LoseMessage", gui.loseGui);
		gui.restartBtn = Obj("RestartButton", gui.loseGui);
		gui.wrongWay = Obj("WrongWay", hud, false);
		gui.pauseBtn = Obj("PauseButton", hud);
		gui.pauseGui = Obj("PausePanel", hud, false);
		gui.money = Label("Money", hud);
		gui.time = Label("Time", hud);
		gui.position = Label("Position", hud);
		gui.target = Label("Target", hud, false);
		// The message prefabs: assets that show only once instantiated.
		GameObject prefabs = Obj("Prefabs", null, false);
		// A clone made by Instantiate copies the label's own active flag, which is true, and gets
		// no parent, so the clone shows while the original under the inactive Prefabs never does.
		gui.floatingMessages = Label("FloatingMessage", prefabs).gameObject;
		gui.expandingMessages = Label("ExpandingMessage", prefabs).gameObject;

		GameController game = main.AddComponent<GameController>();
		game.isFreeRide = freeRide;
		game.startPoint = Obj("StartPoint").transform;
		game.startPoint.position = new Vector3(0f, 0f, -5f);
		game.timeToWin = timeToWin;
		game.rewardForCheckpoint = 100;
		game.rewardForWin = 500;
		game.loadingScene = "loading";
		game.mainMenuScene = "menu";

		// Waypoints 100 apart along z, the last one at the finish line.
		Transform[] waypoints = new Transform[freeRide ? 0 : 3];
		// In free ride the array is empty and the loop is skipped, so each CarPosition gets no
		// waypoints; in a race they sit at z 100, 200 and 300, all ahead of the start point at z
		// -5.
		for ( int i = 0; i < waypoints.Length; i++ )
		{
			waypoints[i] = Obj("Waypoint" + i).AddComponent<Waypoint>().transform;
			waypoints[i].position = new Vector3(0f, 0f, 100f * ( i + 1 ));
		}
		game.cars = new GameObject[3];
		for ( int i = 0; i < game.cars.Length; i++ )
		{
			game.cars[i] = Car("Car" + i, "Player", "CarCollider", waypoints);
			game.cars[i].AddComponent<CarLights>().rearBrakeLights = new[] { Obj("BrakeLightLeft", game.cars[i], false), Obj("BrakeLightRight", game.cars[i], false) };
			ExtWheels extWheels = game.cars[i].AddComponent<ExtWheels>();
			extWheels.wheels = new[] { Obj("WheelLeft", game.cars[i]).transform, Obj("WheelRight", game.cars[i]).transform };
			extWheels.wheelDirection = new Vector3(1f, 0f, 0f);
		}
		// Free ride stops here, with no Timer, PlayerMoney, rival, checkpoints, position system,
		// countdown, stop boxes or pedals.
		if ( freeRide )
		{
			return;
		}

		main.AddComponent<Timer>();
		main.AddComponent<PlayerMoney>();
		// The rival's collider is tagged CarColliderAI, which Checkpoint ignores, so only the
		// player cars' CarCollider triggers checkpoints.
		game.rivals = new[] { Car("AICar", "AI", "CarColliderAI", waypoints) };
		game.rivals[0].transform.position = new Vector3(5f, 0f, 10f);

		GameObject checkpoints = Obj("Checkpoints");
		string[] names = { "StartLine", "Checkpoint1", "Checkpoint2", "FinishLine" };
		CheckpointType[] types = { CheckpointType.StartLine, CheckpointType.Checkpoint, CheckpointType.Checkpoint, CheckpointType.FinishLine };
		for ( int i = 0; i < names.Length; i++ )
		{
			Checkpoint checkpoint = Obj(names[i], checkpoints).AddComponent<Checkpoint>();
			checkpoint.checkpointType = types[i];
			// The indexes run -1, 0, 1 and 2; only the two plain checkpoints send theirs, so
			// Checkpoints receives 0 and 1.
			checkpoint.index = i - 1;
		}
		// Checkpoint uses SendMessageUpwards, which climbs the transforms, so this script on the
		// parent hears every child.
		checkpoints.AddComponent<Checkpoints>();
		Obj("PositionSystem").AddComponent<PositionSystem>();

		GameObject countdown = Obj("Countdown");
		countdown.AddComponent<GUIText>();
		countdown.AddComponent<Countdown>();
		Obj("StopBox0", null, true, "StopBox");
		Obj("StopBox1", null, true, "StopBox");
		Obj("CarAccelerator").AddComponent<AxisTouchButton>();
		Obj("CarBrakePedal").AddComponent<AxisTouchButton>();
	}

	// A car with its place in the race and a child collider that the triggers know it by.
	static GameObject Car(string name, string tag, string colliderTag, Transform[] waypoints)
	{
		// The collider child is named and tagged with colliderTag, so Program's enter command can
		// find it by that name and Checkpoint can tell it by its tag.
		GameObject car = Obj(name, null, true, tag);
		car.AddComponent<CarPosition>().checkpoints = waypoints;
		Obj(colliderTag, car, true, colliderTag).AddComponent<Collider>();
		return car;
	}
}
