/*
 * Moves the player's rocket straight up with rising speed and destroys it once it is above 1.1
 * screen heights. Starting speed is 500 on phones, 800 on tablets and 1000 on 1920x1080 tablets.
 */
using UnityEngine;

public class RocketController : AbstractSpawnedItem {
	
	private float initialRocketSpeed = 500;

	// Use this for initialization
	private void Awake () 
	{
		if(PortingHelper.TABLET == true)
		{
			initialRocketSpeed = 800;
			
			if(PortingHelper.RES == Res.RES_AND_1920x1080)
			{
				initialRocketSpeed = 1000;
			}
		}
	}
	
	// Update is called once per frame
	private void Update () 
	{
		transform.Translate(Vector3.up * Time.deltaTime * initialRocketSpeed, Space.Self);
		// Speed grows by 20 per DEFAULT_FIXED_TIMESTAMP of elapsed time, so the gain per second
		// does not depend on frame rate.
		initialRocketSpeed += 20 * Time.deltaTime / Params.DEFAULT_FIXED_TIMESTAMP;
		
		if(IsOutOfTop())
		{
			Destroy(this.gameObject);
		}
	}
	
	override public void ExplosionComplete()
	{
	}
	
	public bool IsOutOfTop()
	{
		return transform.localPosition.y > GScreen.height + GScreen.height/10.0f;
	}
}
