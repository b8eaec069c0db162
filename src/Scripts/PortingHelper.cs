using UnityEngine;

// Fits the game, laid out for a 480x854 portrait screen, to the screen it runs on.
public class PortingHelper {
	
	public static Res RES = Res.RES_AND_SD;
	public static bool TABLET = false;
	public static float RESCALE_MULTIPLIER = 1;
	
	static float BASE_WIDTH = 480;
	static float BANNER_HEIGHT = 50;
	static float BANNER_WIDTH = 320;
	
	public static void SetRes() {
		int w = (int)GScreen.width;
		int h = (int)GScreen.height;
		
		if (w == 320 && h == 480) {
			RES = Res.RES_AND_SD_480x320;
		} else if (w == 640 && h == 960) {
			RES = Res.RES_IOS_IPHONE_4;
		} else if (w == 640 && h == 1136) {
			RES = Res.RES_IOS_IPHONE_5;
		} else if (w == 768 && h == 1024) {
			RES = Res.RES_IOS_IPAD_1;
		} else if (w == 1536 && h == 2048) {
			RES = Res.RES_IOS_IPAD_3;
		} else if (w == 1080 && h == 1920) {
			RES = Res.RES_AND_1920x1080;
		} else if (w == 800 && h == 1280) {
			RES = Res.RES_AND_1280x800;
		} else if (w == 720 && h == 1280) {
			RES = Res.RES_AND_1280x720;
		} else if (w == 600 && h == 1024) {
			RES = Res.RES_AND_1024x600;
		} else if (w == 540 && h == 960) {
			RES = Res.RES_AND_960x540;
		} else if (w == 480 && (h == 800 || h == 854)) {
			RES = Res.RES_AND_SD;
		} else if (w >= 600) {
			RES = Res.RES_AND_HD_UNKNOWN;
		} else {
			RES = Res.RES_AND_SD_UNKNOWN;
		}
		
		// Tablets and HD phones use the HD art; the rest scale the SD art to their width.
		TABLET = w >= 600 && RES != Res.RES_IOS_IPHONE_4 && RES != Res.RES_IOS_IPHONE_5;
		RESCALE_MULTIPLIER = TABLET ? 1 : w / BASE_WIDTH;
		
		Debug.Log("[PortingHelper] RES -> " + RES + " | TABLET -> " + TABLET + " | RESCALE_MULTIPLIER -> " + RESCALE_MULTIPLIER);
	}
	
	public static Vector3 GetCenterPos(float z) {
		return new Vector3(GScreen.width / 2, GScreen.height / 2, z);
	}
	
	public static Vector3 GetPosForSplashLogo(float z) {
		return new Vector3(GScreen.width / 2, Y_Proportional(560, 854), z);
	}
	
	public static Vector3 GetPosForLoadingText(float z) {
		return new Vector3(GScreen.width / 2, Y_Proportional(120, 854), z);
	}
	
	public static float GetShopYPos() {
		return GScreen.height / 2;
	}
	
	// y laid out on a screen baseHeight high, on this screen.
	public static float Y_Proportional(float y, float baseHeight) {
		return y * GScreen.height / baseHeight;
	}
	
	public static void RescaleTransform(Transform t) {
		t.localScale = new Vector3(RESCALE_MULTIPLIER, RESCALE_MULTIPLIER, 1);
	}
	
	// Back to the size it was made for, under a rescaled parent.
	public static void ScaleNormal(Transform t) {
		t.localScale = Vector3.one;
	}
	
	// Moves an anchor to the corner or side of the screen that its name says.
	public static void RepositionAnchor(GameObject anchor) {
		string name = anchor.name;
		float x = name.Contains("right") ? GScreen.width : 0;
		float y = GScreen.height / 2;
		if (name.Contains("upper")) {
			y = GScreen.height;
		} else if (name.Contains("lower")) {
			y = 0;
		}
		anchor.transform.position = new Vector3(x, y, anchor.transform.position.z);
	}
	
	// Lifts a lower anchor above the banner, which spans the screen's width.
	public static void RepositionAnchorForBanner(GameObject anchor) {
		Vector3 pos = anchor.transform.position;
		anchor.transform.position = new Vector3(pos.x, pos.y + BANNER_HEIGHT * GScreen.width / BANNER_WIDTH, pos.z);
	}
}
