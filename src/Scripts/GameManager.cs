/*
 * Runs one gameplay session: Awake spawns the hero chosen by HERO_INDEX, parents it and the HUD
 * pieces to the main camera, and resets the static speed and difficulty values. The game state
 * lives in static fields so other scripts can read it through CanHeroDrive. Touch callbacks speed
 * the hero up or down unless the touch lands on a HUD button, and the first such touch turns
 * spawning on. Pause, game over and revive switch the state, show or hide the fader and buttons,
 * and freeze or restore time. Restart, menu and shop reset time and load another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class GameManager : MonoBehaviour, ITouchListener {
	
	public enum GameState {			
		GAME_PREPARE 		= 0,
		GAME_TUTORIAL		= 1,
		GAME_PLAY			= 2,	
		GAME_PAUSED			= 3,
		GAME_OVER			= 4	
	}	
	
	// Hidden vars
	public static float 				CURRENT_HERO_SPEED		= 0;
	public static bool					SCREEN_TOUCHED			= false;
	/// <summary>
	/// SetGameState copies STATE here before overwriting it, which lets PauseMenuDismissed return
	/// to the state that was active before the pause.
	/// </summary>
	public static GameState 			STATE 									= GameState.GAME_PLAY;
	public static GameState 			PREVIOUS_STATE 					= GameState.GAME_PLAY;
	public static int 					NEXT_DIFFICULTY_LEVEL_ROUTE_THRESHOLD 	= 1500;
	// Up this multiplier to have faster car or background
	public static float 					SPEED_UP_MULTIPLIER		= 1;	
	public static float					SPEED_UP_INCREMENT		= 0.1f;
	
	// Html vars
	public static int 				HERO_INDEX;
	/// <summary>
	/// Awake passes this to the hero controller as its car info.
	/// </summary>
	public static HeroCarInfo 		HERO_CAR_ITEM;

	// Hero
	private GameObject				hero;
	public GameObject 				heroPrefab00;
	public GameObject 				heroPrefab01;
	public GameObject 				heroPrefab02;
	public GameObject 				heroPrefab03;
	public GameObject 				heroPrefab04;
	public GameObject 				heroPrefab05;
	public GameObject 				heroPrefab06;
	public GameObject 				heroPrefab07;
	private HeroController	 		heroController;  
	
	// Touch	
	private TouchController			touchController;	
	
	// Spawn
	private SpawnManager			spawnManager;
	/// <summary>
	/// Cleared after the first touch that enables spawning, so later touches never switch spawning
	/// on again.
	/// </summary>
	private bool					spawnToEnable = true;
	
	// HUD	
	public GameObject				faderPrefab;
	private GameObject				fader;
	
	public GameObject				pauseMenuPrefab;
	private GameObject				pauseMenu;
	
	public GameObject				gamePreparePrefab;
	
	public GameObject				gameOverMenuPrefab;
	public GameObject				gameOverMenu;
	
	public GameObject 				revivePrefab;
	
	// Tutorial
	private GameObject				tutorial;
	private TutorialController		tutorialController;	


	// Speeding up vars
	public static int 				DIFFICULTY_LEVEL = 0;
	public GameObject 				speedingUpTextPrefab;
	
	// Buttons
	private LinkedList<AbstractBonusButton> buttons;

	private Transform cameraTransform;
	private Transform routeCameraTransform;
	
	
	// Initialize the game
	void Awake () {
		HOTween.Init();
		
		// set camera
		cameraTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).transform;
		routeCameraTransform = GameObject.Find(Params.ROUTE_CAMERA_NAME).transform;
		
		// Statics keep their values across scene loads, so the hero speed is zeroed for each new
		// session.
		CURRENT_HERO_SPEED = 0;		
		
		GameObject heroPrefab = null;
		
		// Indices 0 to 7 map to the eight prefab fields; any other value leaves heroPrefab null
		// when it reaches Instantiate.
		if(HERO_INDEX == 0) {
			heroPrefab = heroPrefab00;				
		} else if(HERO_INDEX == 1) {
			heroPrefab = heroPrefab01;
		} else if(HERO_INDEX == 2) {
			heroPrefab = heroPrefab02;
		} else if(HERO_INDEX == 3) {
			heroPrefab = heroPrefab03;
		} else if(HERO_INDEX == 4) {
			heroPrefab = heroPrefab04;
		} else if(HERO_INDEX == 5) {
			heroPrefab = heroPrefab05;
		} else if(HERO_INDEX == 6) {
			heroPrefab = heroPrefab06;
		} else if(HERO_INDEX == 7) {
			heroPrefab = heroPrefab07;
		}		
				
		hero 				= Instantiate(heroPrefab) as GameObject;
		// The hero is parented to the main camera, like the fader, prepare menu and speed text
		// below.
		hero.transform.parent = cameraTransform;
		
		heroController 		= hero.GetComponent<HeroController>();
		heroController.CarInfo = HERO_CAR_ITEM;
		
		// AddFirst puts each new entry at the head, so the list ends up ordered gun, pause,
		// shield, rocket launcher, and IsHudButtonsPressed tests them in that order.
		buttons = new LinkedList<AbstractBonusButton>();
		buttons.AddFirst(GameObject.Find(Params.ROCKET_LAUNCHER_NAME).GetComponent<AbstractBonusButton>());
		buttons.AddFirst(GameObject.Find(Params.SHIELD_BUTTON_NAME).GetComponent<AbstractBonusButton>());		
		buttons.AddFirst(GameObject.Find(Params.PAUSE_BUTTON_NAME).GetComponent<AbstractBonusButton>());
		buttons.AddFirst(GameObject.Find(Params.GUN_BUTTON_NAME).GetComponent<AbstractBonusButton>());

		// Fader	
		fader = Instantiate(faderPrefab, PortingHelper.GetCenterPos(SpawnParams.Z_FADER_VALUE), Quaternion.identity) as GameObject;
		fader.transform.parent = cameraTransform;
		// The fader stays hidden until PauseGame or HeroDestroyed shows it.
		SetFaderVisible(false);		
		
		spawnManager = gameObject.GetComponent<SpawnManager>();
		
		GameObject prepareMenu 	= Instantiate(gamePreparePrefab, PortingHelper.GetCenterPos(SpawnParams.Z_INGAME_MENU_VALUE), Quaternion.identity) as GameObject;
		prepareMenu.transform.parent = cameraTransform;
		
		tutorial = GameObject.Find(Params.TUTORIAL_NAME);
		// When the tutorial is already done its object is destroyed and tutorialController stays
		// null. HeroAcceleratedToMin only uses it in GAME_TUTORIAL, a state PrepareStateEnded
		// enters only when the tutorial is not done.
		if(PersistManager.IsTutorialDone()) {
			Destroy(tutorial);
		} else {
			tutorial.transform.localPosition = PortingHelper.GetCenterPos(20);
			tutorialController = tutorial.GetComponent<TutorialController>();
		}
		
		// Both fields are set to GAME_PREPARE, so a pause during preparation returns to
		// preparation.
		STATE = GameState.GAME_PREPARE;
		PREVIOUS_STATE = STATE;
		
		// start music
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.IDLE_ENGINE_THEME);
		
		
		DIFFICULTY_LEVEL = 0;
		// Each session starts at level 0. On a tablet the multiplier is 1.5, and with the default
		// increment of 0.1 the first level-up raises it to 1.6. Only the 480x320 branch sets the
		// increment; the other branches leave it unchanged.
		if(PortingHelper.RES == Res.RES_AND_SD_480x320) {
			SPEED_UP_MULTIPLIER = 1 * PortingHelper.RESCALE_MULTIPLIER;
			SPEED_UP_INCREMENT = 0.1f * PortingHelper.RESCALE_MULTIPLIER;
		} else if (PortingHelper.TABLET) {
			SPEED_UP_MULTIPLIER = 1.5f;
		} else {			
			SPEED_UP_MULTIPLIER = 1;
		}
		
		routeCameraTransform.localPosition = new Vector3(GScreen.width / 2, 0, 0);
				
		// This runs after the hero, fader and prepare menu are parented to the camera, so any
		// change made to the camera transform applies to them as well.
		PortingHelper.RescaleTransform(cameraTransform);
		
		PortingHelper.RepositionAnchor(GameObject.Find(Params.UPPER_RIGHT_ANCHOR_NAME));
		PortingHelper.RepositionAnchor(GameObject.Find(Params.UPPER_LEFT_ANCHOR_NAME));		
		PortingHelper.RepositionAnchor(GameObject.Find(Params.LOWER_LEFT_ANCHOR_NAME));
		PortingHelper.RepositionAnchor(GameObject.Find(Params.LOWER_RIGHT_ANCHOR_NAME));
		PortingHelper.RepositionAnchor(GameObject.Find(Params.MIDDLE_LEFT_ANCHOR_NAME));		
		
		if(Params.BANNER_ENABLED) {		
			// On top of the general repositioning above, the two lower anchors are moved again
			// when a banner is shown.
			PortingHelper.RepositionAnchorForBanner(GameObject.Find(Params.LOWER_LEFT_ANCHOR_NAME));
			PortingHelper.RepositionAnchorForBanner(GameObject.Find(Params.LOWER_RIGHT_ANCHOR_NAME));
		}
	
		// ad
		BannerManager.HideAd(false);
		InterstitialManager.ShowInterstialSometimesForMenu();
	}
	
	// this function UPDATE game state
	public static void SetGameState(GameState currentState)
	{
		// Every state change goes through here so that PREVIOUS_STATE always holds the state
		// before the most recent change.
		PREVIOUS_STATE = STATE;
		STATE = currentState;
		Debug.Log("CURRENT_STATE -> " + STATE);
	}
		
	// start game
	void Start () {
		touchController = gameObject.GetComponent<TouchController>();
		// Registering as a listener makes TouchController call TouchedStarted, TouchedEnded and
		// BackPressed on this object.
		touchController.AddListener(this);		
	}

	/// <summary>
	/// The level counter and multiplier are static, so RestartGame and Awake must reset them. For
	/// example, a multiplier of 1 becomes 1.1 after the first call and 1.2 after the second.
	/// </summary>
	public void IncreaseDifficultyLevel() {
		DIFFICULTY_LEVEL++;		
		SPEED_UP_MULTIPLIER += SPEED_UP_INCREMENT;
		Debug.Log("[SPEEDING UP] SPEED_UP_MULTIPLIER -> " + SPEED_UP_MULTIPLIER);
		
		spawnManager.IncreaseDifficultyLevel();
		
		GameObject speedTextGo 	= Instantiate(speedingUpTextPrefab) as GameObject;
		speedTextGo.transform.parent = cameraTransform;
	}
	
	/// <summary>
	/// Tutorial completion decides whether preparation leads straight to play or to the tutorial.
	/// </summary>
	public void PrepareStateEnded() {
		if(PersistManager.IsTutorialDone()) {
			SetGameState(GameState.GAME_PLAY);
		} else {
			SetGameState(GameState.GAME_TUTORIAL);
		}		
	}	
	
	public void HeroAcceleratedToMin() {
		if(STATE != GameState.GAME_TUTORIAL) {
			return;
		}
		
		// Touch devices see tutorial part 1; other devices skip to part 2.
		if(Params.TOUCHABLE) {
			tutorialController.ShowTutorialPart(1);
		} else {		
			tutorialController.ShowTutorialPart(2);			
		}		
	}

	/// <summary>
	/// Touches are ignored outside play and tutorial, so paused and game-over screens do not drive
	/// the hero.
	/// </summary>
	public void TouchedStarted(TouchController.TouchObject touch) {
		if(!CanHeroDrive()) {
			return;
		}
		
		Debug.Log("Touched Started");
		
		if(!IsHudButtonsPressed(touch.position.x, touch.position.y)) {
			SCREEN_TOUCHED = true;			
			heroController.SpeedUp();
			
			// start spawn, only first time
			if(spawnToEnable && !spawnManager.SpawnItemsFlag) {
				spawnManager.SpawnItemsFlag = true;
				spawnToEnable = false;
				Debug.Log("Spawn enabled");
			}			
		}
	}

	/// <summary>
	/// A release over a HUD button leaves the hero accelerating, the same way a press over a button
	/// does not start acceleration.
	/// </summary>
	public void TouchedEnded(TouchController.TouchObject touch) {
		if(!CanHeroDrive()) {
			return;
		}			
		
		Debug.Log("Touched Ended");
		
		if(!IsHudButtonsPressed(touch.position.x, touch.position.y)) {
			SCREEN_TOUCHED = false;
			heroController.SpeedDown();			
		}
	}
	
	/// <summary>
	/// The back key toggles pause from play, preparation or tutorial. It does nothing on the
	/// game-over screen.
	/// </summary>
	public void BackPressed() {
		if(STATE == GameState.GAME_PLAY || STATE == GameState.GAME_PREPARE || STATE == GameState.GAME_TUTORIAL) {
			PauseGame();
		} else if (STATE == GameState.GAME_PAUSED) {
			ResumeGame();
		} else if (STATE == GameState.GAME_OVER) {
			// NOT USED
		}
	}
	
	public HeroController GetHeroController() {
		return heroController;
	}
	
	public TutorialController GetTutorialController() {
		return tutorialController;
	}
	
	/// <summary>
	/// Returns true as soon as one button reports a hit at (x, y). With no buttons the result stays
	/// false.
	/// </summary>
	public bool IsHudButtonsPressed(float x, float y) {
		bool isPressed = false;
		foreach(AbstractBonusButton button in buttons) {
			isPressed = button.IsPressed(x, y);
			if(isPressed) {
				break;
			}
		}
		
		return isPressed;
	}
	
	// SET FADER
	private void SetFaderVisible(bool visible) {
		fader.active = visible;
	}
	
	public void SetButtonsVisible(bool visible) {
		foreach(AbstractBonusButton button in buttons) {
			button.gameObject.SetActiveRecursively(visible);
		}
	}
	
	// Pause
	public void PauseGame() {
		// The state is set first so that PREVIOUS_STATE records what to return to. A time scale of
		// 0 stops movement that scales with deltaTime, such as the bullet and route scrolling.
		SetGameState(GameState.GAME_PAUSED);
		SetButtonsVisible(false);
		SetFaderVisible(true);
		
		pauseMenu = Instantiate(pauseMenuPrefab) as GameObject;
		
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0;
		
		MusicManager.GetInstance().PauseMusic();
	}
	
	/// <summary>
	/// This only dismisses the menu and resumes music. Time, buttons, fader and state are restored
	/// in PauseMenuDismissed.
	/// </summary>
	public void ResumeGame() {
		pauseMenu.GetComponent<PauseMenuController>().DismissMenu();		
		MusicManager.GetInstance().ResumeMusic();
	}
	
	public void PauseMenuDismissed() {
		SetFaderVisible(false);
		
		Time.timeScale = 1;
		Time.fixedDeltaTime = Params.DEFAULT_FIXED_TIMESTAMP;
		
		SetButtonsVisible(true);
		
		// PREVIOUS_STATE here is the state from before PauseGame, so the game returns to play,
		// preparation or tutorial.
		SetGameState(PREVIOUS_STATE);			
	}	
	
	// Restart
	public void RestartGame() {		
		// Time has to be restored before loading, because a pause or game over may have left the
		// time scale at 0.
		Time.timeScale = 1;
		Time.fixedDeltaTime = Params.DEFAULT_FIXED_TIMESTAMP;
		
		SetGameState(GameState.GAME_PREPARE);		
		MusicManager.GetInstance().StopMusic();
		
		// Difficulty is reset the same way as in Awake. The increment is not reset here.
		DIFFICULTY_LEVEL = 0;
		if(PortingHelper.RES == Res.RES_AND_SD_480x320) {
			SPEED_UP_MULTIPLIER = 1 * PortingHelper.RESCALE_MULTIPLIER;
		} else if (PortingHelper.TABLET) {
			SPEED_UP_MULTIPLIER = 1.5f;
		}
		else {			
			SPEED_UP_MULTIPLIER = 1;
		}
		
		spawnManager.ResetSpawnManager();
		
		LevelLoader.LoadLevel("gameplay");
	}
	
	// Home
	public void GoToMenu() {
		Time.timeScale = 1;
		Time.fixedDeltaTime = Params.DEFAULT_FIXED_TIMESTAMP;
		
		MainMenuController.SCREEN = MainMenuController.MenuScreen.MAIN_MENU;
		SetGameState(GameState.GAME_PREPARE);
		
		MusicManager.GetInstance().StopMusic();		
		LevelLoader.LoadLevel("main_menu");
	}
	
	// Shop
	public void GoToShop() {
		Time.timeScale = 1;
		Time.fixedDeltaTime = Params.DEFAULT_FIXED_TIMESTAMP;

		SetGameState(GameState.GAME_PREPARE);
		
		MainMenuController.SCREEN = MainMenuController.MenuScreen.SHOP;		
		MusicManager.GetInstance().StopMusic();		
		LevelLoader.LoadLevel("main_menu");
	}
	
	// Hero destroyed
	public void HeroDestroyed() {
		SetGameState(GameState.GAME_OVER);
		SetButtonsVisible(false);
		SetFaderVisible(true);
		
		// Both static flags on the game-over menu are cleared before the menu is created.
		GameOverMenuController.AFTER_REVIVE = false;
		GameOverMenuController.ADD_BONUS_AFTER_REVIVE = false;
		
		// inflate menu
		gameOverMenu = Instantiate(gameOverMenuPrefab) as GameObject;
		
		Time.timeScale = 0;
		Time.fixedDeltaTime = 0;
		
		// start music
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MENU_THEME);
		
		InterstitialManager.ShowInterstial();
	}	
	
	// Revive
	public void ReviveGame() {
		// This undoes the time freeze from HeroDestroyed and returns straight to GAME_PLAY,
		// whatever state came before.
		Time.timeScale = 1;
		Time.fixedDeltaTime = Params.DEFAULT_FIXED_TIMESTAMP;
		
		SetFaderVisible(false);
		
		SetGameState(GameState.GAME_PLAY);
		
		heroController.ReviveHero();
		
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.IDLE_ENGINE_THEME);
	}
	
	/// <summary>
	/// Static so that scripts without a GameManager reference, such as RouteCameraManager, can gate
	/// their per-frame work.
	/// </summary>
	public static bool CanHeroDrive() {
		return STATE == GameState.GAME_PLAY || STATE == GameState.GAME_TUTORIAL;
	}
}
