/*
 * Rocket launcher button that shows the stored rocket count at Start. On the tk2d button-down
 * event it fires while rockets remain, then refreshes the count from the hero.
 */
using UnityEngine;

public class RocketLauncherButtonManager : AbstractBonusButton {
	
	tk2dButton rocketButton;
	
	void Awake () {
		// Set before base.Awake, which uses it to find the counter label.
		numTextName = Params.ROCKETS_NUM_NAME;
		
		base.Awake();
		
		rocketButton = GetComponentInChildren<tk2dButton>();
		
		rocketButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(RocketLouncherDown);
	}
	
	void Start () {
		base.Start();
		
		UpdateText(PersistManager.GetRockets());
	}
	
	public override void UpdateButton () {
		UpdateText(heroController.RocketsNum);
	}
	
	public override void DoButtonAction () {
	}
	
	public void RocketLouncherDown (tk2dButton button) {
		if(heroController.RocketsNum > 0){
			heroController.FireRocket();
		}
		
		UpdateText(heroController.RocketsNum);
	}
}
