/*
 * Hero nitro trail with 0.4 s fades and no random delays; SpeedUp and SpeedDown call its show and
 * hide, which toggle the active flag.
 */
using UnityEngine;

public class NitroTrailController : FadeInOutController 
{	
	private new void Awake()
	{
		base.Awake();
		
		useInitialRandomDelay = false;
		
		fadeInTime = 0.4f;
		fadeInRandomDelay = false;
		
		fadeOutTime = 0.4f;
		fadeOutRandomDelay = false;
	}
	
	public void ShowNitroTrail()
	{
		gameObject.active = true;
	}
	
	public void HideNitroTrail()
	{
		gameObject.active = false;	
	}
}
