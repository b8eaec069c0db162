/*
 * Fade settings for a tutorial button: semi-transparent red, no random delays and 0.5 s fades.
 */
using UnityEngine;

public class TutorialButtonController : FadeInOutController {
	
	void Awake () {
		useInitialRandomDelay = false;
		
		transparentColor = new Color(1, 0, 0, 100.0f / 255.0f);
		base.Awake();
		
		fadeInTime = 0.5f;
		fadeInRandomDelay = false;
		fadeOutTime = 0.5f;
		fadeOutRandomDelay = false;
	}
}
