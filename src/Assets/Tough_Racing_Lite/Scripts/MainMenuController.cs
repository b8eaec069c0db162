/*
 * Switches between the menu screens of one scene: main menu, options, shop, no-coins dialog and
 * free-coins panel. It never toggles these screens on or off. A hidden screen is placed off to the
 * right at twice the screen width, and a shown screen slides to the centre with iTween. The static
 * SCREEN records which screen is current. Each GoTo method first hides the screen named by the old
 * SCREEN value, then overwrites SCREEN and shows the new one, and the Android back key maps each
 * screen to its parent. Start reads SCREEN to choose the first layout, and the banner and
 * interstitial managers are told about each switch.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	
	public enum MenuScreen {MAIN_MENU, OPTIONS, SHOP, NO_COINS_DIALOG, FREE_COINS};
	/// <summary>
	/// Static, so the value outlives this component. Start uses it to open directly on the shop
	/// when it was left at SHOP.
	/// </summary>
	public static MenuScreen SCREEN = MenuScreen.MAIN_MENU;
		
	public GameObject loadingTextPrefab;
		
	private GameObject menu;
	private GameObject options;
	private GameObject shop;
	private GameObject noCoinsDialog;
	private GameObject freeCoins;
	
	private ShopController shopController;

	private Transform cameraTransform;
	
	/// <summary>
	/// Makes sure a second back press on the main menu does not call Application.Quit again.
	/// </summary>
	private bool exitPressed = false;
		
	// Use this for initialization
	void Awake () {
		menu = GameObject.Find(Params.MENU_NAME);
		options = GameObject.Find(Params.OPTIONS_NAME);
		shop = GameObject.Find(Params.SHOP_NAME);
		noCoinsDialog = GameObject.Find(Params.NO_COINS_DIALOG_NAME);
		freeCoins = GameObject.Find(Params.FREE_COINS_NAME);
		shopController = shop.GetComponent<ShopController>();		
		
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MENU_THEME);
		
		cameraTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).transform;
	}

	// Use this for initialization
	void Start () {
		
		GameObject logo = GameObject.Find(Params.GAME_LOGO_NAME);
		logo.transform.localPosition = new Vector3(GScreen.width / 2, 
			PortingHelper.Y_Proportional(760, 854),
			80f);
		
		// Only MAIN_MENU and SHOP set up a layout. For any other SCREEN value, the screens keep
		// the positions they have in the scene.
		if (SCREEN == MenuScreen.MAIN_MENU){
			HideMenuItem(options);
			HideMenuItem(noCoinsDialog);
			HideMenuItem(freeCoins);
			HideShop();			
			
			GameObject mainBack = GameObject.Find(Params.MAIN_BACKGROUND_NAME);
			mainBack.transform.localPosition = PortingHelper.GetCenterPos(SpawnParams.Z_BG_MENU_VALUE);
			// Looks the menu up again by name. It is the same object as the field, placed at the
			// centre with z 30 instead of the z used by ShowMenuItem.
			GameObject menu = GameObject.Find(Params.MENU_NAME);
			menu.transform.localPosition = PortingHelper.GetCenterPos(30f);
			
			BannerManager.HideAd(false);
		} else if (SCREEN == MenuScreen.SHOP){
			HideMenuItem(menu);
			HideMenuItem(options);
			HideMenuItem(noCoinsDialog);
			HideMenuItem(freeCoins);
			// SCREEN is already SHOP here, so GoToShop first snaps the shop off-screen through
			// HideShop and then slides it back in.
			GoToShop(ShopController.Mode.BEFORE_PLAY);			
			
			BannerManager.HideAd(true);
			InterstitialManager.ShowInterstial();
		}

		PortingHelper.RescaleTransform(cameraTransform);
		PortingHelper.RepositionAnchor(GameObject.Find(Params.UPPER_RIGHT_ANCHOR_NAME));	
		
		// Both resolutions get the same 1.12 scale. Other resolutions keep the scene's background
		// scale.
		if (PortingHelper.RES == Res.RES_AND_1280x720){
			GameObject.Find(Params.MAIN_BACKGROUND_NAME).transform.localScale 
				= new Vector3(1.12f, 1.12f, 1.12f);
		}

		if (PortingHelper.RES == Res.RES_AND_1920x1080){
			GameObject.Find(Params.MAIN_BACKGROUND_NAME).transform.localScale 
				= new Vector3(1.12f, 1.12f, 1.12f);
		}
			
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android){
			if (Input.GetKeyDown(KeyCode.Escape)){
				// The back key leaves the options and the shop for the main menu, returns from
				// both dialogs to the shop, and quits from the main menu.
				if (SCREEN == MenuScreen.MAIN_MENU){
				  if (!exitPressed) {
					exitPressed = true;
					ExitGame();
				  }
				} else if (SCREEN == MenuScreen.OPTIONS){
				  GoToMenu();
				} else if (SCREEN == MenuScreen.SHOP){
				  GoToMenu();
				} else if (SCREEN == MenuScreen.NO_COINS_DIALOG){
				  GoToShop();
				} else if (SCREEN == MenuScreen.FREE_COINS){
				  GoToShop();
				}
			}
		}
	}
	
	/**
	 * Button Handler 
	 */
	
	public void ExitGame() {
        Application.Quit();
    }
	
	public void Play(){
		// Must run before SCREEN is overwritten, because it hides whichever screen was current.
		HideMenuItem(SCREEN);	
		SCREEN = MenuScreen.SHOP;		
		shopController.ShopMode = ShopController.Mode.BEFORE_PLAY;
		shopController.SetBeforePlay();
		shopController.SetCarsTab();
		ShowShop();		
		
		BannerManager.HideAd(true);
				
		//Interstitial ads
		InterstitialManager.ShowInterstialSometimesForMenu();
	}
	
	
	public void GoToOptions(){
		HideMenuItem(SCREEN);		
		SCREEN = MenuScreen.OPTIONS;
		ShowMenuItem(options);
	}
		
	/// <summary>
	/// Delegates to Play, so it always opens the shop in BEFORE_PLAY mode on the cars tab and hides
	/// the banner.
	/// </summary>
	public void GoToShop(){
		Play();
	}
	
	/// <summary>
	/// Unlike Play, this takes the mode from the caller, calls SetCarItem rather than SetCarsTab,
	/// and leaves the banner as it is.
	/// </summary>
	public void GoToShop(ShopController.Mode shopMode){
		HideMenuItem(SCREEN);		
		SCREEN = MenuScreen.SHOP;
		shopController.ShopMode = shopMode;
		shopController.SetBeforePlay();
		shopController.SetCarItem();
		ShowShop();	
		
		//Interstitial ads
		InterstitialManager.ShowInterstialSometimesForMenu();
	}
	
	public void GoToMenu(){
		// Hides by the old SCREEN value, so the assignment below has to come after this call.
		HideMenuItem(SCREEN);
		ShowMenuItem(menu);
		SCREEN = MenuScreen.MAIN_MENU;
		
		BannerManager.HideAd(false);
		
		//Interstitial ads
		InterstitialManager.ShowInterstialSometimesForMenu();
	}
	
	public void GoToNoCoinsDialog(){
		HideMenuItem(SCREEN);
		ShowMenuItem(noCoinsDialog);
		SCREEN = MenuScreen.NO_COINS_DIALOG;
		
		BannerManager.HideAd(false);	
		
		//Interstitial ads
		InterstitialManager.ShowInterstialSometimesForMenu();
	}
	
	public void GoToFreeCoins(){
		HideMenuItem(SCREEN);
		ShowMenuItem(freeCoins);
		SCREEN = MenuScreen.FREE_COINS;
		
		BannerManager.HideAd(false);	
		
		//Interstitial ads
		InterstitialManager.ShowInterstialSometimesForMenu();
	}
	
	
	private void HideMenuItem(GameObject gameObject){
		// Parks the object at twice the screen width, past the right edge, at the front menu
		// depth.
		gameObject.transform.localPosition = new Vector3(GScreen.width * 2, GScreen.height / 2, SpawnParams.Z_FD_MENU_VALUE);
	}
	
	/// <summary>
	/// Maps a screen value to the object to park. The shop has its own routine because its y
	/// position comes from PortingHelper.GetShopYPos.
	/// </summary>
	private void HideMenuItem(MenuScreen currentScreen){
		if (currentScreen == MenuScreen.SHOP){
			HideShop();
		} else if (currentScreen == MenuScreen.FREE_COINS){
			HideMenuItem(freeCoins);
		} else if (currentScreen == MenuScreen.MAIN_MENU){
			HideMenuItem(menu);
		} else if (currentScreen == MenuScreen.NO_COINS_DIALOG){
			HideMenuItem(noCoinsDialog);
		} else if (currentScreen == MenuScreen.OPTIONS){
			HideMenuItem(options);
		}
	}
	
	private void HideShop(){
		shop.transform.localPosition = new Vector3(GScreen.width * 2, PortingHelper.GetShopYPos(), SpawnParams.Z_FD_MENU_VALUE);
	}
	
	private void ShowMenuItem(GameObject gameObject){
		Vector3 pos = new Vector3(GScreen.width / 2, GScreen.height / 2, SpawnParams.Z_FD_MENU_VALUE);
		// Slides to the centre in 0.5 seconds. ignoretimescale makes iTween run on real time, so
		// the slide still plays when the time scale is zero.
		iTween.MoveTo(gameObject, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "time", 0.5f,
		        "isLocal", true, "ignoretimescale", true));
	}
	
	private void ShowShop(){
		Vector3 pos = new Vector3(GScreen.width / 2, PortingHelper.GetShopYPos(), SpawnParams.Z_FD_MENU_VALUE);
		iTween.MoveTo(shop, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "time", 0.5f,
		        "isLocal", true, "ignoretimescale", true));
	}
	
	private void HideMenuButtons(){
		menu.SetActiveRecursively(false);
	}
}
