/*
 * Blinks a pair of red and blue child lights, swapping which one is on after each half second of
 * scaled game time.
 */
using UnityEngine;

public class PoliceLightsController : MonoBehaviour {
	tk2dSprite redLight;
	GameObject red;
	
	tk2dSprite blueLight;
	GameObject blue;
	
	float delta;
	
	void Awake () {
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		
		foreach(tk2dSprite s in sprites){
			if(s.gameObject.name == "red_light"){
				redLight = s;
				red = redLight.gameObject;
			} else if(s.gameObject.name == "blue_light"){
				blueLight = s;
				blue = blueLight.gameObject;
			}
		}
	}
	
	public void ShowLights () {
		gameObject.SetActiveRecursively(true);
		// Activating the hierarchy turns both lights on, so one is switched off again. If both
		// were off, Update would never toggle them.
		InitRedBlue();
	}
	
	public void HideLights () {
		gameObject.SetActiveRecursively(false);
	}
	
	public void InitRedBlue () {
		red.active = true;
		blue.active = false;
	}
	
	void Update () {
		delta += Time.deltaTime;
		
		if(delta > 0.5){
			delta = 0;
			
			if(red.active){
				red.active = false;
				blue.active = true;
			} else if(blue.active){
				red.active = true;
				blue.active = false;
			}
		}
	}
}
