using UnityEngine;

/// <summary>
/// Blinker controller.
/// </summary>
public class BlinkerController : FadeInOutController {
		
	void Awake() {
		// Runs first so the fixed 0.4 s fades below replace anything the base sets.
		base.Awake();
		
		fadeInTime = 0.4f;
		fadeInRandomDelay = false;
		fadeOutTime = 0.4f;
		fadeOutRandomDelay = false;		
	}
	
	/// <summary>
	/// Shows the blinker.
	/// </summary>
	public void ShowBlinker() {
		if(gameObject != null) {
			gameObject.active = true;
		}
	}
	
	/// <summary>
	/// Hides the blinker.
	/// </summary>
	public void HideBlinker() {
		if(gameObject != null) {
			gameObject.active = false;
		}
	}
}
