/*
 * Hero shield visual with 0.4 s fades and no random delays; StayProtected shows and hides it by
 * toggling the active flag.
 */
using UnityEngine;

public class ShieldController : FadeInOutController {

	private new void Awake()
	{
		base.Awake();
		
		useInitialRandomDelay = false;
		
		fadeInTime = 0.4f;
		fadeInRandomDelay = false;
		
		fadeOutTime = 0.4f;
		fadeOutRandomDelay = false;
	}

	public void ShowShield()
	{
		gameObject.active = true;
	}
	
	public void HideShield()
	{
		gameObject.active = false;	
	}
}
