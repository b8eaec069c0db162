/*
 * Shield button that shows the stored shield count at Start. On button-down it activates the
 * hero's shield only when shields remain and the hero is not already protected.
 */
using UnityEngine;

public class ShieldButtonManager : AbstractBonusButton {
	tk2dButton shieldButton;
	
	void Awake () {
		// Needed by base.Awake to find this button's counter label.
		numTextName = Params.SHIELDS_NUM_NAME;
		
		base.Awake();
		
		shieldButton = GetComponentInChildren<tk2dButton>();
		
		shieldButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(ActivateShield);
	}
	
	void Start () {
		base.Start();
		
		UpdateText(PersistManager.GetShields());
	}
	
	public override void UpdateButton () {
		UpdateText(heroController.ShieldsNum);
	}
	
	public override void DoButtonAction () {
	}
	
	public void ActivateShield (tk2dButton button) {
		if(heroController.ShieldsNum <= 0) {
			return;
		}
		
		if(!heroController.Protected) {
			heroController.ActivateShield();
		}
	}
}
