/*
 * Fades a decorative coin by lowering its alpha 10 out of 255 each frame, and destroys it after
 * two seconds of real time, which ignores time scale.
 */
using UnityEngine;

public class DecoCoinController : MonoBehaviour {

	private float liveTime;
	private float lastTime;
	
	private tk2dSprite sprite;
	private float alpha = 255;
	
	void Start () {
		lastTime = Time.realtimeSinceStartup;
		sprite = gameObject.GetComponent<tk2dSprite>();
	}
	
	void Update () {
		float delta = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		liveTime += delta;
		alpha -= 10;
		sprite.color = new Color(1f,1f,1f,alpha/255);
		if(liveTime > 2) {
			Destroy(gameObject);
		}
	}
}
