/*
 * Links a child tk2dButton's press and release to the hero's FireDown and FireUp, so the hero
 * fires bullets on a timer for as long as the button is held. The bonus-button update and action
 * hooks do nothing here, and hasText is set before base.Awake runs.
 */
using UnityEngine;

public class GunController : AbstractBonusButton {

	private tk2dButton gunButton;
	
	// Use this for initialization
	private new void Awake () {
		hasText = false;
		base.Awake();
		
		gunButton = GetComponentInChildren<tk2dButton>();
		gunButton.ButtonDownEvent += FireDown;
		gunButton.ButtonUpEvent += FireUp;

	}
	
	private new void Start () {
		base.Start();
	}
	
	public override void UpdateButton(){}
	public override void DoButtonAction(){}
	
	public void FireDown(tk2dButton button)
	{
		gameManager.GetHeroController().FireDown();
	}
	
	public void FireUp(tk2dButton button)
	{
		gameManager.GetHeroController().FireUp();
	}
}
