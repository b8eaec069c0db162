/*
 * Wraps PlayerPrefs for settings, currency, inventory, purchases and progress flags. Every setter
 * calls PlayerPrefs.Save right after writing. Getters fall back to defaults from Params when a key
 * is missing.
 */
using UnityEngine;
using System.Text;

public class PersistManager {
	
	/*
	 * Music
	 */
	public static bool GetMusic() {
		// Besides reading the stored flag, this copies it into Params.MUSIC_ENABLED, so calling it
		// also refreshes the cached value. A missing key counts as enabled.
		Params.MUSIC_ENABLED = PlayerPrefs.GetInt(Params.MUSIC_ENABLED_NAME, 1) == 1 ? true : false;
		return Params.MUSIC_ENABLED;
	}
	
	public static void SetMusic(bool musicEnabled) {
		PlayerPrefs.SetInt(Params.MUSIC_ENABLED_NAME, musicEnabled ? 1 : 0);
		Params.MUSIC_ENABLED = musicEnabled;
		PlayerPrefs.Save();
	}
	
	/*
	 * Sound
	 */
	public static bool GetSound() {
		// Works like GetMusic: a missing key counts as enabled, and the result is also cached in
		// Params.SOUND_ENABLED.
		Params.SOUND_ENABLED = PlayerPrefs.GetInt(Params.SOUND_ENABLED_NAME, 1) == 1 ? true : false;
		return Params.SOUND_ENABLED;
	}
	
	public static void SetSound(bool soundEnabled) {
		PlayerPrefs.SetInt(Params.SOUND_ENABLED_NAME, soundEnabled ? 1 : 0);
		Params.SOUND_ENABLED = soundEnabled;
		PlayerPrefs.Save();
	}
	
	/*
	 * Coins
	 */	
	public static int GetGlobalCoins() {
		return PlayerPrefs.GetInt(Params.GLOBAL_COINS_NAME, Params.INITIAL_GLOBAL_CASH);
	}
	
	/// <summary>
	/// Read-modify-write on the stored total, so a negative argument spends coins. For example, 100
	/// plus -30 stores 70.
	/// </summary>
	public static void AddGlobalCoins(int coinsToAdd) {
		int globlalCash = PlayerPrefs.GetInt(Params.GLOBAL_COINS_NAME, Params.INITIAL_GLOBAL_CASH);
		globlalCash += coinsToAdd;
		PlayerPrefs.SetInt(Params.GLOBAL_COINS_NAME, globlalCash);
		PlayerPrefs.Save();
	}
	
	/*
	 * Cars
	 */	
	public static void BuyCar(string carKey) {
		// The car key itself is the PlayerPrefs key, and the value 1 marks it as bought.
		PlayerPrefs.SetInt(carKey, 1);
		PlayerPrefs.Save();
	}
	
	public static bool IsCarBought(string carKey) {
		return PlayerPrefs.GetInt(carKey, 0) == 1 ? true : false;
	}
	
	public static void SelectCar(string carName) {
		// Stores a single name, so selecting a car replaces the previous selection.
		PlayerPrefs.SetString(Params.CAR_SELECTED_NAME, carName);
		PlayerPrefs.Save();
	}
	
	public static bool IsCarSelected(string carName) {
		return PlayerPrefs.GetString(Params.CAR_SELECTED_NAME) == carName;
	}
	
	/*
	 * Like Rate
	 */	
	public static void GiveLike() {
		PlayerPrefs.SetInt(Params.LIKE_GIVEN_NAME, 1);
		PlayerPrefs.Save();
	}
	
	public static bool IsLikeGiven() {
		return PlayerPrefs.GetInt(Params.LIKE_GIVEN_NAME, 0) == 1 ? true : false;
	}
	
	public static void GiveRate() {
		PlayerPrefs.SetInt(Params.RATE_GIVEN_NAME, 1);
		PlayerPrefs.Save();
	}
	
	public static bool IsRateGiven() {
		return true;
	}
		
	/*
	 * Rockets
	 */	
	public static int GetRockets() {
		return PlayerPrefs.GetInt(Params.ROCKETS_NUM_NAME, Params.INITIAL_ROCKETS_NUM);
	}
	
	/// <summary>
	/// Builds on GetRockets, so the default count applies before anything is stored. For example, 3
	/// plus 2 stores 5.
	/// </summary>
	public static void AddRockets(int rocketsToAdd) {
		int rockets = GetRockets();
		rockets += rocketsToAdd;
		PlayerPrefs.SetInt(Params.ROCKETS_NUM_NAME, rockets);
		PlayerPrefs.Save();
	}
	
	public static void SetRockets(int newRocketsNum) {
		PlayerPrefs.SetInt(Params.ROCKETS_NUM_NAME, newRocketsNum);
		PlayerPrefs.Save();
	}
	
	/*
	 * Shields
	 */	
	public static int GetShields() {
		return PlayerPrefs.GetInt(Params.SHIELDS_NUM_NAME, Params.INITIAL_SHIELDS_NUM);
	}
	
	public static void AddShields(int shieldsToAdd) {
		int shields = GetShields();
		shields += shieldsToAdd;
		PlayerPrefs.SetInt(Params.SHIELDS_NUM_NAME, shields);
		PlayerPrefs.Save();
	}

	public static void SetShields(int newShieldsNum) {
		PlayerPrefs.SetInt(Params.SHIELDS_NUM_NAME, newShieldsNum);
		PlayerPrefs.Save();
	}
	
	/*
	 * Medkits
	 */
	public static int GetMedkits() {
		return PlayerPrefs.GetInt(Params.MEDKITS_NUM_NAME, Params.INITIAL_MEDKITS_NUM);
	}

	public static void AddMedkits(int medkitsToAdd) {
		int medkits = GetMedkits();
		medkits += medkitsToAdd;
		PlayerPrefs.SetInt(Params.MEDKITS_NUM_NAME, medkits);
		PlayerPrefs.Save();
	}
	
	/*
	 * Best Distance
	 */
	public static int GetBestDistance() {
		return PlayerPrefs.GetInt(Params.BEST_DISTANCE_NAME, 0);
	}
	
	/// <summary>
	/// Overwrites the stored value without comparing, so the caller must check that the new
	/// distance is better.
	/// </summary>
	public static void SetBestDistance(int newBestDistance) {
		PlayerPrefs.SetInt(Params.BEST_DISTANCE_NAME, newBestDistance);
		PlayerPrefs.Save();
	}

	/*
	 * Tutorial	 
	 */
	public static bool IsTutorialDone() {
		return PlayerPrefs.GetInt(Params.TUTORIAL_DONE_NAME, 0) == 1 ? true : false;
	}
	
	/// <summary>
	/// Once set, the flag makes GameManager destroy the tutorial and skip GAME_TUTORIAL.
	/// </summary>
	public static void SetTutorialDone() {
		PlayerPrefs.SetInt(Params.TUTORIAL_DONE_NAME, 1);
		PlayerPrefs.Save();
	}

}
