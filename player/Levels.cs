// Builds each level in code, as Unity's scene files would: only the objects, names, components and
// field values that the scripts look up or that a run needs, with blank placeholder sprites.
using UnityEngine;

public static partial class Levels {
	/// <summary>
	/// The screen the levels are laid out for, in world units; Commands uses these as the edges of
	/// what counts as on screen, and a bare hold presses at their middle, (240, 427).
	/// </summary>
	public const float WIDTH = 480;
	public const float HEIGHT = 854;

	/// <summary>
	/// Maps each name to the method that builds that level; a name asked for through
	/// Application.LoadLevel that is not registered here is reported as an error instead of loaded.
	/// </summary>
	public static void Register() {
		Engine.RegisterLevel("splash", Splash);
		Engine.RegisterLevel("main_menu", MainMenu);
		Engine.RegisterLevel("gameplay", Gameplay);
	}

	// An object at a local position under its parent.
	public static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0) {
		// The new object joins the level at once, but while a level is being built its Awake waits
		// until the whole level exists.
		GameObject go = new GameObject(name);
		if (parent != null) {
			// Assigning a parent keeps the world position, so the local position is set only
			// afterwards to place the object relative to that parent.
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Sprite<T>(string name, GameObject parent, float x, float y, float w, float h) where T : tk2dBaseSprite {
		T sprite = Obj(name, parent, x, y).AddComponent<T>();
		sprite.size = new Vector2(w, h);
		return sprite;
	}

	public static GameObject Sprite(string name, GameObject parent, float x, float y, float w, float h) {
		return Sprite<tk2dSprite>(name, parent, x, y, w, h).gameObject;
	}

	// A sprite whose box collider is its size: what triggers and hit tests use.
	public static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, string tag = "Untagged") {
		GameObject go = Sprite(name, parent, x, y, w, h);
		go.tag = tag;
		// The collider gets the sprite's size with a depth of 1, so the hit box matches what is
		// drawn, e.g. 160 by 50 for a default button.
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return go;
	}

	public static tk2dTextMesh Text(string name, GameObject parent, float x, float y, string text = "") {
		tk2dTextMesh mesh = Obj(name, parent, x, y).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
		return mesh;
	}

	// A button that sends message to target when released over it; its label is a child text.
	public static tk2dButton Button(string name, GameObject parent, float x, float y, GameObject target, string message, string label = null, float w = 160, float h = 50) {
		tk2dButton button = Box(name, parent, x, y, w, h).AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message ?? "";
		if (label != null) {
			// The label is a child named after the button plus _text, at the button's own origin,
			// so it moves with the button.
			Text(name + "_text", button.gameObject, 0, 0, label);
		}
		return button;
	}

	public static GameObject Camera() {
		// forceResolution fixes the camera to the 480 by 854 layout that every position in these
		// levels assumes.
		GameObject camera = new GameObject(Params.MAIN_CAMERA_NAME);
		camera.AddComponent<tk2dCamera>().forceResolution = new Vector2(WIDTH, HEIGHT);
		return camera;
	}

	static void Splash() {
		GameObject camera = Camera();
		SplashController splash = camera.AddComponent<SplashController>();
		// Each prefab is built and then taken out of the level by Engine.Prefab, so it shows only
		// where it is cloned; the SD and HD fields share one prefab.
		splash.backgroundPrefab = splash.backgroundHDPrefab = Engine.Prefab(Sprite("splash_background", null, 0, 0, WIDTH, HEIGHT));
		splash.gameLogoPrefab = splash.gameLogoHDPrefab = Engine.Prefab(Sprite("splash_logo", null, 0, 0, 400, 200));
		splash.loadingTextPrefab = splash.loadingTextHDPrefab = Engine.Prefab(Text("loading_text", null, 0, 0, "Loading...").gameObject);
		splash.bannerManagerPrefab = Engine.Prefab(new GameObject("banner_manager"));
		// Added after Engine.Prefab, on an object already out of the level, so its Awake does not
		// run until the prefab is cloned.
		splash.bannerManagerPrefab.AddComponent<BannerManager>();
		splash.interstitialManagerPrefab = Engine.Prefab(new GameObject("interstitial_manager"));
		splash.interstitialManagerPrefab.AddComponent<InterstitialManager>();
	}

	static void MainMenu() {
		GameObject camera = Camera();
		MainMenuController menuController = camera.AddComponent<MainMenuController>();
		menuController.loadingTextPrefab = Engine.Prefab(Text("loading_text", null, 0, 0, "Loading...").gameObject);
		Sprite(Params.MAIN_BACKGROUND_NAME, camera, 0, 0, WIDTH, HEIGHT);
		Sprite(Params.GAME_LOGO_NAME, camera, 0, 0, 400, 150);
		Obj(Params.UPPER_RIGHT_ANCHOR_NAME, camera, 0, 0);

		// Each screen (menu, options, shop, no-coins dialog, free coins) is a child of the camera
		// at its centre, and all of them are built active.
		GameObject menu = Obj(Params.MENU_NAME, camera, 0, 0);
		// These buttons send their message to the camera, so the MainMenuController on it is the
		// object that must answer them.
		Button("play_button", menu, 0, 100, camera, "Play", "Play");
		Button("options_button", menu, 0, 30, camera, "GoToOptions", "Options");
		Button("shop_button", menu, 0, -40, camera, "GoToShop", "Shop");
		Button("free_coins_button", menu, 0, -110, camera, "GoToFreeCoins", "Free coins");
		Button("exit_button", menu, 0, -180, camera, "ExitGame", "Exit");

		GameObject options = Obj(Params.OPTIONS_NAME, camera, 0, 0);
		// Built with no target and then aimed at its own object, so LikeUs goes to the
		// FacebookController added next on that object; RateUs below works the same way.
		tk2dButton like = Button("like_us_button", options, 0, 60, null, "LikeUs", "Like us");
		like.targetObject = like.gameObject;
		like.gameObject.AddComponent<FacebookController>();
		tk2dButton rate = Button("rate_us_button", options, 0, -10, null, "RateUs", "Rate us");
		rate.targetObject = rate.gameObject;
		rate.gameObject.AddComponent<RateController>();
		Button("options_back_button", options, 0, -150, camera, "GoToMenu", "Back");

		GameObject shop = Obj(Params.SHOP_NAME, camera, 0, 0);
		ShopController shopController = shop.AddComponent<ShopController>();
		// The shop reuses the very prefab object made for the menu controller, not a second copy.
		shopController.loadingTextPrefab = menuController.loadingTextPrefab;
		GameObject background = Sprite(Params.SHOP_BACKGROUND_NAME, shop, 0, 0, WIDTH, HEIGHT);
		for (int i = 0; i < ShopController.CARS_NUM; i++) {
			Sprite("hero_car_" + i, background, 0, 150, 80, 160);
		}
		Text(Params.GLOBAL_COINS_NUM_NAME, shop, 150, 380);
		Sprite(Params.CARS_TAB_NAME, shop, -100, 320, 200, 50);
		Sprite(Params.ITEMS_TAB_NAME, shop, 100, 320, 200, 50);
		// The tab buttons lie over the tab sprites, 200 wide to cover them, and message the shop's
		// own ShopController.
		Button("cars_tab_button", shop, -100, 320, shop, "SetCarsTab", "Cars", 200);
		Button("items_tab_button", shop, 100, 320, shop, "SetItemsTab", "Items", 200);
		Button("shop_back_button", shop, -150, -380, camera, "GoToMenu", "Back", 120);

		GameObject cars = Obj(Params.CARS_FRAME_NAME, shop, 0, 0);
		Button(Params.ARROW_LEFT_NAME, cars, -180, 150, shop, "PrevItem", null, 60, 60);
		Button(Params.ARROW_RIGTH_NAME, cars, 180, 150, shop, "NextItem", null, 60, 60);
		GameObject price = Obj(Params.CAR_PRICE_NAME, cars, 0, 40);
		Text(Params.CAR_PRICE_VALUE_NAME, price, 0, 0);
		// Built without a label so that its caption can take the CAR_CHOOSE_TEXT_NAME name instead
		// of the one Button would give it.
		GameObject choose = Button(Params.CAR_CHOOSE_BUTTON_NAME, cars, 0, -240, shop, "ChooseCar").gameObject;
		Text(Params.CAR_CHOOSE_TEXT_NAME, choose, 0, 0);
		GameObject skills = Obj(Params.SKILLS_NAME, cars, 0, -100);
		string[] skillNames = { "ammo", "acceleration", "deceleration" };
		// Three rows of three bars, rows 50 apart from y 50 down to -50, each bar v*40 wide:
		// acceleration_skill_value_2 sits at (60, 0) and is 80 wide.
		for (int s = 0; s < 3; s++) {
			for (int v = 1; v <= 3; v++) {
				Sprite(skillNames[s] + "_skill_value_" + v, skills, 60, 50 - s * 50, v * 40, 20);
			}
		}
		Button(Params.FREE_COINS_BUTTON1_NAME, cars, 150, -320, camera, "GoToFreeCoins", "Free coins", 120);

		GameObject items = Obj(Params.ITEMS_FRAME_NAME, shop, 0, 0);
		string[] itemNames = { "rocket", "shield", "medkit" };
		string[] countNames = { Params.ROCKETS_NUM_NAME, Params.SHIELDS_NUM_NAME, Params.MEDKITS_NUM_NAME };
		string[] priceNames = { Params.ROCKETS_PRICE_VALUE_NAME, Params.SHIELDS_PRICE_VALUE_NAME, Params.MEDKITS_PRICE_VALUE_NAME };
		for (int i = 0; i < 3; i++) {
			// Rows 150 apart: rocket at y 200, shield at 50, medkit at -100.
			float y = 200 - i * 150;
			Sprite(itemNames[i] + "_image", items, -150, y, 80, 80);
			Text(countNames[i], items, -60, y);
			Text(priceNames[i], items, 40, y);
			// The message is Buy plus the item name with its first letter capitalised: BuyRocket,
			// BuyShield, BuyMedkit.
			Button("buy_" + itemNames[i] + "_button", items, 150, y, shop, "Buy" + char.ToUpper(itemNames[i][0]) + itemNames[i].Substring(1), "Buy", 100);
		}
		Button(Params.FREE_COINS_BUTTON2_NAME, items, 150, -320, camera, "GoToFreeCoins", "Free coins", 120);

		GameObject noCoins = Obj(Params.NO_COINS_DIALOG_NAME, camera, 0, 0);
		Text("no_coins_text", noCoins, 0, 100, "Not enough coins");
		Button("get_coins_button", noCoins, 0, 0, camera, "GoToFreeCoins", "Get free coins");
		Button("no_coins_back_button", noCoins, 0, -100, camera, "GoToShop", "Back");

		GameObject freeCoins = Obj(Params.FREE_COINS_NAME, camera, 0, 0);
		freeCoins.AddComponent<FreeCoinsController>();
		// Unlike the other free-coins buttons, this one messages the shop, so its ShopController
		// must answer GetCoinsForLike.
		Button("fb_button", freeCoins, 0, 60, shop, "GetCoinsForLike", "Like us: +" + Params.LIKEUS_COIN_AWARD);
		Button("free_coins_back_button", freeCoins, 0, -150, camera, "GoToShop", "Back");
	}
}
