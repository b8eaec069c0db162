/*
 * Shows a banner that starts two screen widths to the right at half height under the camera and
 * eases to the center over 1 s. It then plays the level-up sound, waits 0.5 s, eases off to the
 * left and destroys itself. Each iTween onComplete names the next step's method.
 */
using UnityEngine;

public class SpeedingUpTextController : MonoBehaviour {

	private void Awake()
	{
		transform.parent = GameObject.Find(Params.MAIN_CAMERA_NAME).transform;
		transform.position = new Vector3(GScreen.width*2, 
											GScreen.height/2.0f, 
											SpawnParams.Z_HUD_VALUE);	
		PortingHelper.ScaleNormal(transform);
		
		Appear();
	}
	
	private void Appear()
	{
		iTween.MoveTo(gameObject, iTween.Hash("x", GScreen.width/2.0f,
												"time", 1,
												"easetype", iTween.EaseType.easeOutQuint,
												"isLocal", true,
												"onComplete", "OnCenter"));
	}
	
	private void OnCenter()
	{
		//here play sound
		MusicManager.GetInstance().PlaySound("level_up");
		
		iTween.MoveTo(gameObject, iTween.Hash("x", -GScreen.width/2.0f, 
												"delay", 0.5f, 
												"time", 1, 
												"isLocal", true,
												"easetype", iTween.EaseType.easeOutQuint,
												"onComplete", "WentAway"));	
	}
	
	private void WentAway()
	{
		Destroy(this.gameObject);	
	}
}
