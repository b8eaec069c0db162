/*
 * Removes itself at startup when the feature flag is off. Otherwise both methods open the URL in
 * FAN_PAGE; the static one needs no instance.
 */
using UnityEngine;

public class FacebookController : MonoBehaviour {
	public static string FAN_PAGE = "http://www.facebook.com/ExampleStudioPage";
	
	void Awake () {
		if(!Params.FACEBOOK_ENABLED) {
			Destroy(gameObject);
		}
	}
	
	public static void LikeUsStatic () {
		Application.OpenURL(FAN_PAGE);
	}
	
	public void LikeUs () {
		Application.OpenURL(FAN_PAGE);
	}
}
