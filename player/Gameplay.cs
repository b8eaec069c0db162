// Builds the gameplay level: the game manager, cameras and routes, the HUD, the tutorial, and the prefabs the scripts instantiate.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// These are filled at the top of Gameplay, before the first Item call reads them; each item
	/// gets whatever they hold at that moment.
	/// </summary>
	static GameObject explosion, smallExplosion, plusPoints, minusPoints;

	// A prefab of a spawned item: a sprite with its box, tag and the explosions and points it may show.
	static T Item<T>(string name, float w, float h, string tag) where T : AbstractSpawnedItem {
		T item = Box(name, null, 0, 0, w, h, tag).AddComponent<T>();
		// Every item type gets all four prefabs, so rockets, cars, obstacles and coins carry the
		// same explosions and flying points.
		item.explosionPrefab = explosion;
		item.smallExplosionPrefab = smallExplosion;
		item.plusFlyingPointsPrefab = plusPoints;
		item.minusFlyingPointsPrefab = minusPoints;
		return item;
	}

	/// <summary>
	/// A square animated sprite, size units on a side, whose clip lasts clipTime seconds, made into
	/// a prefab. Gameplay makes a 120-unit, 0.5 s explosion and a 40-unit, 0.3 s small one.
	/// </summary>
	static GameObject Explosion(string name, float size, float clipTime) {
		tk2dAnimatedSprite sprite = Sprite<tk2dAnimatedSprite>(name, null, 0, 0, size, size);
		sprite.clipTime = clipTime;
		sprite.gameObject.AddComponent<ExplosionController>();
		return Engine.Prefab(sprite.gameObject);
	}

	/// <summary>
	/// A text with a FlyingPointsController, made into a prefab; both the plus and the minus points
	/// use it.
	/// </summary>
	static GameObject Points(string name) {
		GameObject go = Text(name, null, 0, 0).gameObject;
		go.AddComponent<FlyingPointsController>();
		return Engine.Prefab(go);
	}

	// An in-game menu: its controller on the root, and buttons that call it.
	static GameObject Menu<T>(string name, params string[] buttons) where T : AbstractGameMenuController {
		GameObject menu = Sprite(name, null, 0, 0, 360, 420);
		menu.AddComponent<T>();
		// Buttons come as name and message pairs, so a trailing unpaired name is skipped. i steps
		// by 2, so the rows sit 70 apart: five pairs give y = -40, -110, -180, -250, -320.
		for (int i = 0; i + 1 < buttons.Length; i += 2) {
			// The menu root and the message name are passed to Button, and T sits on that same
			// root.
			Button(buttons[i], menu, 0, -40 - i * 35, menu, buttons[i + 1], buttons[i + 1]);
		}
		return menu;
	}

	// A HUD button: its manager on the root, a sprite with box and tk2dButton as its child.
	static GameObject HudButton<T>(string name, string spriteName, GameObject anchor, float x, float y, string numText) where T : AbstractBonusButton {
		GameObject root = Obj(name, anchor, x, y, SpawnParams.Z_HUD_VALUE);
		// The sprite gets no target or message, so a HUD button does nothing on a tap unless its
		// caller wires it, as the pause button is wired below.
		GameObject sprite = Button(spriteName, root, 0, 0, null, null, null, 80, 80).gameObject;
		if (numText != null) {
			// The count label sits at (30, -30), by the lower right corner of the 80-unit sprite.
			Text(numText, sprite, 30, -30);
		}
		// T is added last, once the sprite and any count label are already children of the root.
		root.AddComponent<T>();
		return root;
	}

	static void Gameplay() {
		GameObject camera = Camera();
		explosion = Explosion("explosion", 120, 0.5f);
		smallExplosion = Explosion("small_explosion", 40, 0.3f);
		plusPoints = Points("plus_points");
		minusPoints = Points("minus_points");

		GameObject route = Obj(Params.ROUTE_CAMERA_NAME, null, 0, 0, SpawnParams.Z_ROUTE_VALUE);
		route.AddComponent<RouteCameraManager>();
		foreach (string r in new[] { "beach", "city", "desert", "forest", "mountain" }) {
			GameObject routeGo = Obj(r, route, 0, 0);
			for (int i = 1; i <= 6; i++) {
				// Each of the six parts is 2L/6 tall, where L is OFFSET_LENGTH, and is centred at
				// (i - 0.5) times that height, so the parts tile 0 to 2L with no gap. Part 1 spans
				// 0 to L/3, and part 6 spans 5L/3 to 2L.
				Sprite(r + "_part" + i, routeGo, 0, (i - 0.5f) * 2 * RouteCameraManager.OFFSET_LENGTH / 6, WIDTH, 2 * RouteCameraManager.OFFSET_LENGTH / 6);
			}
		}

		GameObject upperLeft = Obj(Params.UPPER_LEFT_ANCHOR_NAME, camera, 0, 0);
		GameObject upperRight = Obj(Params.UPPER_RIGHT_ANCHOR_NAME, camera, 0, 0);
		GameObject lowerLeft = Obj(Params.LOWER_LEFT_ANCHOR_NAME, camera, 0, 0);
		// All five anchors start at the camera's origin. The lower-right and middle-left anchors
		// are not kept, because nothing in this level is placed on them.
		Obj(Params.LOWER_RIGHT_ANCHOR_NAME, camera, 0, 0);
		Obj(Params.MIDDLE_LEFT_ANCHOR_NAME, camera, 0, 0);

		GameObject speedometer = Obj(Params.SPEEDOMETER_NAME, upperRight, -90, -60, SpawnParams.Z_HUD_VALUE);
		Sprite<tk2dClippedSprite>("speedometer_value", speedometer, 0, 0, 160, 30);
		// The "x" label is a child of the gear number, 15 units to its right.
		Text("x_text", Text("gear_num", speedometer, 60, -30).gameObject, 15, 0, "x");
		speedometer.AddComponent<SpeedometerManager>();
		GameObject distance = Obj(Params.DISTANCE_COUNTER_NAME, upperRight, -90, -110, SpawnParams.Z_HUD_VALUE);
		Text("distance_num", distance, 0, 0, "0");
		distance.AddComponent<DistanceCounterManager>();
		GameObject coins = Obj(Params.COIN_COUNTER_NAME, upperLeft, 200, -40, SpawnParams.Z_HUD_VALUE);
		Text("coins_num", coins, 0, 0, "0");
		coins.AddComponent<CoinCounterManager>();

		GameObject pauseButton = HudButton<PauseButtonManager>(Params.PAUSE_BUTTON_NAME, "pause_btn", upperLeft, 50, -50, null);
		tk2dButton pause = pauseButton.GetComponentInChildren<tk2dButton>();
		// The only HUD button wired here: a press sends "DoButtonAction" to the button's root,
		// where PauseButtonManager sits.
		pause.targetObject = pauseButton;
		pause.messageName = "DoButtonAction";
		HudButton<GunController>(Params.GUN_BUTTON_NAME, "gun_btn_unselected", lowerLeft, 60, 60, null);
		HudButton<RocketLauncherButtonManager>(Params.ROCKET_LAUNCHER_NAME, "rocketlauncher_btn_unselected", lowerLeft, 60, 160, "rockets_num");
		HudButton<ShieldButtonManager>(Params.SHIELD_BUTTON_NAME, "shield_btn_unselected", lowerLeft, 60, 260, "shields_num");

		GameObject lights = Obj(Params.POLICE_LIGHTS_NAME, camera, WIDTH / 2, HEIGHT - 20, SpawnParams.Z_HUD_VALUE);
		// Two half-width bars centred at plus and minus WIDTH/4 from the middle together cover the
		// full width. They are 40 tall around HEIGHT - 20, so they span HEIGHT - 40 to HEIGHT.
		Sprite("red_light", lights, -WIDTH / 4, 0, WIDTH / 2, 40);
		Sprite("blue_light", lights, WIDTH / 4, 0, WIDTH / 2, 40);
		lights.AddComponent<PoliceLightsController>();

		// Made with new GameObject rather than Obj, so it gets no parent, position or z.
		// GameManager, SpawnManager and TouchController share this one object, and the prefab
		// fields of the first two are filled below.
		GameObject gameManagerGo = new GameObject(Params.GAME_MANAGER_NAME);
		GameManager gameManager = gameManagerGo.AddComponent<GameManager>();
		SpawnManager spawnManager = gameManagerGo.AddComponent<SpawnManager>();
		gameManagerGo.AddComponent<TouchController>();

		GameObject tutorial = Obj(Params.TUTORIAL_NAME, null, 0, 0);
		string[] tuts = { "Tilt to steer", "Hold the road to speed up", "Hold the gun to shoot the car", "Rockets and shield", "Good luck!" };
		for (int i = 1; i <= 5; i++) {
			// The loop runs 1 to 5 to match the object names, hence tuts[i - 1]. Each step's text
			// sits 150 above its object.
			Text("tut_" + i + "_text", Obj("tut_" + i, tutorial, 0, 0), 0, 150, tuts[i - 1]);
		}
		CarController target = Item<CarController>("tutorial_car", 60, 120, "car");
		target.TutorialEnemyCar = true;
		// The car goes under tut_3, the step about shooting a car, and is found with
		// Utils.FindChild. It stays a scene object, not a prefab.
		target.transform.parent = Utils.FindChild(tutorial, "tut_3").transform;
		target.transform.localPosition = new Vector3(0, 250, 0);
		tutorial.AddComponent<TutorialController>();

		// Prefabs
		GameObject rocket = Engine.Prefab(Item<RocketController>("rocket", 16, 40, "rocket").gameObject);
		GameObject bullet = Engine.Prefab(Box("bullet", null, 0, 0, 8, 16, "bullet"));
		bullet.AddComponent<BulletController>();
		GameObject[] heroes = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			HeroController hero = Item<HeroController>("hero_car_" + i, 60, 120, Params.HERO_TAG_NAME);
			// All eight heroes are built alike apart from their names and start at x = WIDTH/2, y
			// = 70 on the cars' z layer.
			hero.transform.position = new Vector3(WIDTH / 2, 70, SpawnParams.Z_CARS_VALUE);
			hero.rocketPrefab = rocket;
			hero.bulletPrefab = bullet;
			hero.gameObject.AddComponent<HeroFadingController>();
			// A 100 by 160 shield box around the 60 by 120 car; a 40 by 60 nitro trail is centred
			// 90 below the car.
			Box(Params.SHIELD_NAME, hero.gameObject, 0, 0, 100, 160, "shield").AddComponent<ShieldController>();
			Sprite(Params.NITRO_TRAIL_NAME, hero.gameObject, 0, -90, 40, 60).AddComponent<NitroTrailController>();
			// Each hero becomes a prefab only after its shield and trail are its children.
			heroes[i] = Engine.Prefab(hero.gameObject);
		}
		gameManager.heroPrefab00 = heroes[0];
		gameManager.heroPrefab01 = heroes[1];
		gameManager.heroPrefab02 = heroes[2];
		gameManager.heroPrefab03 = heroes[3];
		gameManager.heroPrefab04 = heroes[4];
		gameManager.heroPrefab05 = heroes[5];
		gameManager.heroPrefab06 = heroes[6];
		gameManager.heroPrefab07 = heroes[7];

		gameManager.faderPrefab = Engine.Prefab(Sprite("fader", null, 0, 0, WIDTH, HEIGHT));
		gameManager.pauseMenuPrefab = Engine.Prefab(Menu<PauseMenuController>("pause_menu", "resume_button", "ResumeGame", "pause_restart_button", "RestartGame", "pause_menu_button", "GoToMenu", "music_button", "SetMusic", "sound_button", "SetSound"));
		GameObject prepare = Obj("prepare", null, 0, 0);
		Text("prepare_text", prepare, 0, 0);
		prepare.AddComponent<GamePrepareManager>();
		gameManager.gamePreparePrefab = Engine.Prefab(prepare);

		// Four pairs, with the revive button on top at y = -40. The three value texts below step
		// down by 40 at x = 60, from y = 160 to 80.
		GameObject gameOver = Menu<GameOverMenuController>("game_over_menu", Params.REVIVE_BUTTON_NAME, "Revive", "restart_button", "RestartGame", "shop_button", "GoToShop", "menu_button", "GoToMenu");
		Text("coins_value", gameOver, 60, 160);
		Text("distance_value", gameOver, 60, 120);
		Text("high_distance_value", gameOver, 60, 80);
		// Nested in an object at y = 40, this text continues the same column 40 below
		// high_distance_value.
		Text("distance_bonus_value", Obj("distance_bonus", gameOver, 0, 40), 60, 0);
		GameObject decoCoin = Sprite("deco_coin", null, 0, 0, 20, 20);
		decoCoin.AddComponent<DecoCoinController>();
		// The deco coin prefab is set on the menu's controller before the menu itself is passed to
		// Engine.Prefab.
		gameOver.GetComponent<GameOverMenuController>().decoCoinPrefab = Engine.Prefab(decoCoin);
		gameManager.gameOverMenuPrefab = Engine.Prefab(gameOver);
		GameObject revive = Menu<ReviveController>("revive_menu", "yes_button", "Yes", "no_button", "No");
		Text(Params.REVIVES_NUM_NAME, revive, 0, 100);
		gameManager.revivePrefab = Engine.Prefab(revive);
		GameObject speedingUp = Text("speeding_up_text", null, 0, 0, "Speeding up!").gameObject;
		speedingUp.AddComponent<SpeedingUpTextController>();
		gameManager.speedingUpTextPrefab = Engine.Prefab(speedingUp);

		GameObject enemyRocket = Engine.Prefab(Item<EnemyRocketController>("enemy_rocket", 16, 40, "enemy_rocket").gameObject);
		// Turned 180 degrees about z, so it is upside down compared with the hero's rocket.
		enemyRocket.transform.eulerAngles = new Vector3(0, 0, 180);
		spawnManager.carPrefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			CarController car = Item<CarController>("car_" + (i + 1), 60, 120, "car");
			// All three ordinary cars and the police car share one enemy rocket prefab.
			car.enemyRocketPrefab = enemyRocket;
			spawnManager.carPrefabs[i] = Engine.Prefab(car.gameObject);
		}
		// The police car uses the same CarController as the other cars but is tagged "enemy_car"
		// and has its own nitro trail.
		CarController police = Item<CarController>("police_car", 60, 120, "enemy_car");
		police.enemyRocketPrefab = enemyRocket;
		Sprite(Params.ENEMY_NITRO_TRAIL_NAME, police.gameObject, 0, -90, 40, 60).AddComponent<EnemyNitroTrailController>();
		spawnManager.enemyCarPrefabs = new GameObject[] { Engine.Prefab(police.gameObject) };

		GameObject warning = Engine.Prefab(Sprite("obstacle_warning", null, 0, 0, 60, 60));
		warning.AddComponent<ObstacleWarningController>();
		// All six obstacles share one warning prefab. obstacles[i] matches obstacleNames[i], which
		// the six assignments below rely on.
		GameObject[] obstacles = new GameObject[6];
		string[] obstacleNames = { "beach", "city", "desert", "forest", "mountain", "mountain2" };
		for (int i = 0; i < 6; i++) {
			ObstacleController obstacle = Item<ObstacleController>("obstacle_" + obstacleNames[i], 80, 80, "obstacle");
			obstacle.warningPrefab = warning;
			obstacles[i] = Engine.Prefab(obstacle.gameObject);
		}
		spawnManager.obstacleBeachPrefab = obstacles[0];
		spawnManager.obstacleCityPrefab = obstacles[1];
		spawnManager.obstacleDesertPrefab = obstacles[2];
		spawnManager.obstacleForestPrefab = obstacles[3];
		spawnManager.obstacleMountainPrefab = obstacles[4];
		spawnManager.obstacleMountain2Prefab = obstacles[5];

		spawnManager.coinPrefab = Engine.Prefab(Item<CoinController>("coin", 30, 30, "coin").gameObject);
		CoinLaneController coinLane = Obj("coin_lane", null, 0, 0).AddComponent<CoinLaneController>();
		// Raw coins are bare boxes tagged "coin" with no CoinController, unlike the coin prefab
		// above.
		coinLane.rawCoinPrefab = Engine.Prefab(Box("raw_coin", null, 0, 0, 30, 30, "coin"));
		spawnManager.coinLanePrefab = Engine.Prefab(coinLane.gameObject);
	}
}
