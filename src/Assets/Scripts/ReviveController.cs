/*
 * Revive offer menu that shows the stored medkit count. Yes spends one medkit and revives the
 * game. No slides the menu out and opens the game-over menu in its final-totals mode.
 */
using UnityEngine;

public class ReviveController : AbstractGameMenuController {
	tk2dTextMesh reviveNum;
	
	void Awake () {
		reviveNum = GameObject.Find(Params.REVIVES_NUM_NAME).GetComponent<tk2dTextMesh>();
		base.Awake();
		
		SetReviveNum();
	}
	
	public void SetReviveNum () {
		reviveNum.text = "" + PersistManager.GetMedkits();
		reviveNum.Commit();
	}
	
	public void Yes () {
		PersistManager.AddMedkits(-1);
		gameManager.ReviveGame();
		DismissMenu();
	}
	
	public void No () {
		DismissMenu();
		// Set before Instantiate because the new menu's Awake, which runs during Instantiate,
		// reads this flag.
		GameOverMenuController.AFTER_REVIVE = true;
    	gameManager.gameOverMenu = Instantiate(gameManager.gameOverMenuPrefab) as GameObject;
	}

	public override void MenuDismissed () {
		Destroy(gameObject);
	}
	
	public override void MenuAppeared () {
	}
}
