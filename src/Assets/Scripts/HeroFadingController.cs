/*
 * Sets up the base fader for short 0.2 s fades that start only when called, with no random delays.
 */
using UnityEngine;

public class HeroFadingController : FadeInOutController {
	
	private new void Awake()
	{
		base.Awake();
		
		autostart = false;
		
		useInitialRandomDelay = false;
		
		fadeInTime = 0.2f;
		fadeInRandomDelay = false;
		
		fadeOutTime = 0.2f;
		fadeOutRandomDelay = false;
		
	}
}
