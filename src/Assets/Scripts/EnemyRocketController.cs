/*
 * Flies an enemy rocket along its own up axis, gaining speed each frame, and removes it once it is
 * off the bottom. The starting speed depends on the resolution and the tablet flag. If a shield,
 * player rocket or bullet hits it, the rocket loses its collider, explodes, awards points and is
 * deactivated.
 */
using UnityEngine;

public class EnemyRocketController : AbstractSpawnedItem {

	float initialRocketSpeed = 500f;

	void Awake() {
		if(PortingHelper.RES == Res.RES_AND_SD_480x320) {
			initialRocketSpeed = initialRocketSpeed * PortingHelper.RESCALE_MULTIPLIER;
		}
		if(PortingHelper.TABLET) {
			initialRocketSpeed = 800;
			if(PortingHelper.RES == Res.RES_AND_1920x1080) {
				initialRocketSpeed = 1000;
			}
		}
		mainTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).GetComponent<Transform>();
		coinCounterManager = GameObject.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>();
	}
	
	void Update() {	
		transform.Translate( Vector3.up * Time.deltaTime * initialRocketSpeed, Space.Self);
		// When a frame lasts exactly Params.DEFAULT_FIXED_TIMESTAMP, the speed rises by 10, so the
		// gain per second does not depend on frame rate.
		initialRocketSpeed += 10f * Time.deltaTime / Params.DEFAULT_FIXED_TIMESTAMP;
		if(IsOutOfBottom()) {
			Destroy(gameObject);
		}
	}
	
	public override void ExplosionComplete() {
		Destroy(gameObject);
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "shield") {
			Destroy(gameObject.GetComponent<BoxCollider>());
			CreateExplosion(0f, true);
			gameObject.active = false;
			ShowFlyingPoints(true, 5);
			MusicManager.GetInstance().PlaySound("explosion", 1.0f);
		} else if(other.gameObject.tag == "rocket" || other.gameObject.tag == "bullet") {
			// in case of our rocket hits enemy rocket, both of them need to be destroyed
			// and need to show explosion for enemy rocket
			Destroy(gameObject.GetComponent<BoxCollider>());
			Destroy(other.gameObject);
			ShowFlyingPoints(true, 5);
			CreateExplosion(0f, true);
			gameObject.active = false;
			MusicManager.GetInstance().PlaySound("explosion", 1.0f);
		}
	}
}
