/*
 * Pause menu built on the sliding menu base. Its buttons forward to the GameManager, and once it
 * has slid out it informs the GameManager and destroys itself.
 */
using UnityEngine;

public class PauseMenuController : AbstractGameMenuController {
	
	void Awake () {
		base.Awake();
	}
	
	public override void MenuDismissed () {
		gameManager.PauseMenuDismissed();
		Destroy(gameObject);
	}
	
	public override void MenuAppeared () {
	}
	
	public void ResumeGame () {
		gameManager.ResumeGame();
	}
	
	public void RestartGame () {
		gameManager.RestartGame();
	}
	
	public void GoToMenu () {
		gameManager.GoToMenu();
	}
	
	public void SetMusic () {
		Debug.Log("SetMusic game");
		// Stores the opposite of the current flag, so each press toggles the setting.
		PersistManager.SetMusic(!Params.MUSIC_ENABLED);
	}
	
	public void SetSound () {
		Debug.Log("SetSound game");
		PersistManager.SetSound(!Params.SOUND_ENABLED);
	}
}
