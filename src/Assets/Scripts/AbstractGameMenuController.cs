/*
 * Slides an in-game menu from off-screen right to the center of the screen and back, as a child of
 * the main camera. Subclasses get MenuAppeared when the entry tween ends and MenuDismissed when
 * the exit tween ends.
 */
using UnityEngine;

public abstract class AbstractGameMenuController : MonoBehaviour {
	protected GameManager gameManager;
	
	public void Awake () {
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		gameObject.transform.parent = GameObject.Find(Params.MAIN_CAMERA_NAME).transform;
		gameObject.transform.localPosition = new Vector3(GScreen.width * 2.0f, GScreen.height / 2.0f, SpawnParams.Z_INGAME_MENU_VALUE);
		PortingHelper.ScaleNormal(gameObject.transform);
		
		Vector3 to = new Vector3(GScreen.width / 2.0f, GScreen.height / 2.0f, SpawnParams.Z_INGAME_MENU_VALUE);
		
		// The position is local because the menu is parented to the camera. Ignoring time scale
		// keeps the 0.5 s slide running while play is paused.
		iTween.MoveTo(gameObject, iTween.Hash("x", to.x, "y", to.y, "z", to.z, "time", 0.5f, "ignoretimescale", true, "isLocal", true, "oncomplete", "MenuAppeared"));
	}
	
	public void DismissMenu () {
		Vector3 to = new Vector3(GScreen.width * 2.0f, GScreen.height / 2.0f, SpawnParams.Z_INGAME_MENU_VALUE);
		
		iTween.MoveTo(gameObject, iTween.Hash("x", to.x, "y", to.y, "z", to.z, "time", 0.5f, "ignoretimescale", true, "isLocal", true, "oncomplete", "MenuDismissed"));
	}
	
	public abstract void MenuDismissed();
	public abstract void MenuAppeared();
}
