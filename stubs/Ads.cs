// Stand-in for the ad service (BannerManager, InterstitialManager): no ads are shown, it prints what an ad would do.
using UnityEngine;

public class BannerManager : MonoBehaviour {
	public static void HideAd(bool hide) { Debug.Log("[ads] banner " + (hide ? "hidden" : "shown")); }
}

public class InterstitialManager : MonoBehaviour {
	static int menuCalls;

	public static void ShowInterstial() { Debug.Log("[ads] interstitial shown"); }

	// Every third menu change.
	public static void ShowInterstialSometimesForMenu() {
		if (++menuCalls % 3 == 0) {
			ShowInterstial();
		}
	}
}
