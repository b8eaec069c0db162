/*
 * Removes itself at startup when rating is disabled in Params. Otherwise both methods open
 * RATE_LINK; the static one needs no instance.
 */
using UnityEngine;

public class RateController : MonoBehaviour {
	public static string RATE_LINK = "market://details?id=YOUR_APP_PACKAGE_ID";
	
	void Awake () {
		if(!Params.RATE_US_ENABLED) {
			Destroy(gameObject);
		}
	}
	
	public static void RateUsStatic () {
		Application.OpenURL(RATE_LINK);
	}
	
	public void RateUs () {
		Application.OpenURL(RATE_LINK);
	}
}
