/*
 * Game-wide values kept as public static fields: the scene object names that level code builds and
 * looks up, PlayerPrefs keys, starting amounts, a timestep and feature flags. They are fields
 * rather than constants, so any code can change them at run time.
 */
using UnityEngine;

public class Params {
	
	// Object names
	public static string MAIN_CAMERA_NAME = "main_camera";
	public static string GAME_MANAGER_NAME = "game_manager";
	public static string ROUTE_CAMERA_NAME = "route_camera";
	/// <summary>
	/// Despite the name, Gameplay uses this as the tag of the hero car prefabs.
	/// </summary>
	public static string HERO_TAG_NAME = "hero";
	
	public static string MENU_NAME = "menu";
	public static string OPTIONS_NAME = "options";
	public static string SHOP_NAME = "shop";
	public static string NO_COINS_DIALOG_NAME = "no_coins_dialog";
	public static string FREE_COINS_NAME = "free_coins";
	public static string GAME_LOGO_NAME = "game_logo";
	public static string MAIN_BACKGROUND_NAME = "main_background";
	
	public static string UPPER_LEFT_ANCHOR_NAME = "upper_left_anchor";
	public static string UPPER_RIGHT_ANCHOR_NAME = "upper_right_anchor";
	public static string MIDDLE_LEFT_ANCHOR_NAME = "middle_left_anchor";
	public static string LOWER_LEFT_ANCHOR_NAME = "lower_left_anchor";
	public static string LOWER_RIGHT_ANCHOR_NAME = "lower_right_anchor";
	
	public static string SHOP_BACKGROUND_NAME = "shop_background";
	public static string CARS_TAB_NAME = "cars_tab";
	public static string ITEMS_TAB_NAME = "items_tab";
	public static string CARS_FRAME_NAME = "cars_frame";
	public static string ITEMS_FRAME_NAME = "items_frame";
	public static string CAR_PRICE_NAME = "car_price";
	public static string CAR_PRICE_VALUE_NAME = "car_price_value";
	public static string ARROW_LEFT_NAME = "arrow_left";
	public static string ARROW_RIGTH_NAME = "arrow_right";
	public static string CAR_CHOOSE_BUTTON_NAME = "car_choose_button";
	public static string CAR_CHOOSE_TEXT_NAME = "car_choose_text";
	public static string GLOBAL_COINS_NUM_NAME = "global_coins_num";
	public static string FREE_COINS_BUTTON1_NAME = "free_coins_button1";
	public static string FREE_COINS_BUTTON2_NAME = "free_coins_button2";
	public static string ROCKETS_PRICE_VALUE_NAME = "rockets_price_value";
	public static string SHIELDS_PRICE_VALUE_NAME = "shields_price_value";
	public static string MEDKITS_PRICE_VALUE_NAME = "medkits_price_value";
	public static string SKILLS_NAME = "skills";
	
	public static string SPEEDOMETER_NAME = "speedometer";
	public static string COIN_COUNTER_NAME = "coin_counter";
	public static string DISTANCE_COUNTER_NAME = "distance_counter";
	public static string PAUSE_BUTTON_NAME = "pause_button";
	public static string ROCKET_LAUNCHER_NAME = "rocket_launcher";
	public static string SHIELD_BUTTON_NAME = "shield_button";
	public static string GUN_BUTTON_NAME = "gun_button";
	public static string TUTORIAL_NAME = "tutorial";
	public static string POLICE_LIGHTS_NAME = "police_lights";
	public static string SHIELD_NAME = "shield";
	public static string NITRO_TRAIL_NAME = "nitro_trail";
	public static string ENEMY_NITRO_TRAIL_NAME = "enemy_nitro_trail";
	/// <summary>
	/// The first button of the game-over menu, whose message is "Revive".
	/// </summary>
	public static string REVIVE_BUTTON_NAME = "revive_button";
	/// <summary>
	/// Names the text under the revive menu's root.
	/// </summary>
	public static string REVIVES_NUM_NAME = "revives_num";
	
	// PlayerPrefs keys (the item counts also name the texts that show them)
	public static string MUSIC_ENABLED_NAME = "music_enabled";
	public static string SOUND_ENABLED_NAME = "sound_enabled";
	public static string GLOBAL_COINS_NAME = "global_coins";
	public static string CAR_SELECTED_NAME = "car_selected";
	public static string LIKE_GIVEN_NAME = "like_given";
	public static string RATE_GIVEN_NAME = "rate_given";
	/// <summary>
	/// Gameplay's HUD also uses "rockets_num" and "shields_num" as the names of the count labels on
	/// the rocket launcher and shield buttons.
	/// </summary>
	public static string ROCKETS_NUM_NAME = "rockets_num";
	public static string SHIELDS_NUM_NAME = "shields_num";
	public static string MEDKITS_NUM_NAME = "medkits_num";
	public static string BEST_DISTANCE_NAME = "best_distance";
	public static string TUTORIAL_DONE_NAME = "tutorial_done";
	
	// Starting amounts
	public static int INITIAL_GLOBAL_CASH = 300;
	public static int INITIAL_ROCKETS_NUM = 5;
	public static int INITIAL_SHIELDS_NUM = 1;
	public static int INITIAL_MEDKITS_NUM = 1;
	public static int LIKEUS_COIN_AWARD = 300;
	
	/// <summary>
	/// 0.02 seconds per fixed step, which is 50 physics steps a second.
	/// </summary>
	public static float DEFAULT_FIXED_TIMESTAMP = 0.02f;
	
	// Flags
	public static bool TOUCHABLE {
		// Read afresh on every access, so it follows Application.platform.
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}
	public static bool GIVE_FREE_COINS = true;
	public static bool FACEBOOK_ENABLED = true;
	public static bool RATE_US_ENABLED = true;
	public static bool RES_ON_MOBILE = false;
	public static bool BANNER_ENABLED = true;
	public static bool INTERSTITIAL_ENABLED = true;
	/// <summary>
	/// MusicManager checks these only when asked to play or resume, so turning one off does not
	/// stop audio that is already playing.
	/// </summary>
	public static bool MUSIC_ENABLED = true;
	public static bool SOUND_ENABLED = true;
}
