/*
 * Button with no counter label whose action pauses the game through the GameManager.
 */
using UnityEngine;

public class PauseButtonManager : AbstractBonusButton {
	
	void Awake () {
		// Must be cleared before base.Awake, which otherwise looks up a counter label.
		hasText = false;
		
		base.Awake();
	}
	
	void Start () {
		base.Start();
	}
	
	public override void DoButtonAction () {
		gameManager.PauseGame();
	}
	
	public override void UpdateButton () {
	}
}
