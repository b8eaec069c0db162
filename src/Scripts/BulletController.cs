/*
 * Moves a projectile straight up in world space every frame at a speed set by resolution and
 * device type, and destroys it once it leaves the top of the screen.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {
	
	private float initialRocketSpeed = 800;	
	
	void Awake () {
		if(PortingHelper.RES == Res.RES_AND_SD_480x320) {
			initialRocketSpeed = initialRocketSpeed * PortingHelper.RESCALE_MULTIPLIER;
		}			
		
		if(PortingHelper.TABLET) {
			initialRocketSpeed = 1100;
			
			if(PortingHelper.RES == Res.RES_AND_1920x1080) {
				initialRocketSpeed = 1400;
			}
		}
	}
	
	void Update () {
		
		// The cut-off is a tenth of the screen height above the top edge.
		if(transform.localPosition.y > GScreen.height + GScreen.height / 10) {
			Destroy(gameObject);
		}		
					
		transform.Translate(Vector3.up * Time.deltaTime * initialRocketSpeed , Space.World);
	}
}
