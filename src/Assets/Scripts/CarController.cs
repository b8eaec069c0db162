/*
 * Runs one road car that scrolls down the screen faster as the hero speeds up, and can slide one
 * lane sideways or fire rockets at intervals. An enemy car slows to a near stop on screen and
 * then, after a delay or once its lane change ends, climbs back up with its nitro trail showing.
 * Trigger contacts are routed by tag to hit handlers. Most of these remove the box collider, start
 * an explosion and play a sound. Start registers the car's lane occupation under a fresh id, and
 * DestroyItself clears that entry together with the spawn list.
 */
using System;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class CarController : AbstractSpawnedItem {
	
	/// <summary>
	/// Base downward speed in units per second that Start gives CarMinSpeed; Update adds the hero
	/// bonus on top.
	/// </summary>
	public static float BASE_CAR_MIN_SPEED = 150f;
	
	public static int DEFAULT_ALLOWED_HITS = 3;
	
	public GameObject enemyRocketPrefab;

	/// <summary>
	/// Static flag shared by every car: when set, the next car to wake clears it and creates a
	/// stationary explosion.
	/// </summary>
	private static bool explodeOutOfScreen;

	private HeroController heroController;
	
	private float carMinSpeed_;
	private bool carHit;
	private bool singleRocketFire_ = true;
	private bool changeLaneLeft = true;
	
	/// <summary>
	/// When true, the car slides one lane width sideways once on screen; IsLaneChanged clears it
	/// when the target x is reached.
	/// </summary>
	private bool canChangeLane_;
	
	private bool enemy_;
	
	private bool canFireEnemyRocket_;
	private bool rocketFired;
	
	/// <summary>
	/// tempFireRocketDelay counts on-screen time up to fireRocketDelay; for repeat fire each new
	/// delay is drawn using periodFireRocketDelay.
	/// </summary>
	private float tempFireRocketDelay;
	private float fireRocketDelay;
	private float periodFireRocketDelay;
	
	/// <summary>
	/// Target x one lane away, fixed in Start; tempChangeLaneDelay counts on-screen time up to
	/// changeLaneDelay before the slide begins.
	/// </summary>
	private float changedLaneXPos;
	private float tempChangeLaneDelay;
	private float changeLaneDelay;
	
	public bool TutorialEnemyCar;
	
	private float vehicleHeight;
	private float vehicleWidth;

	/// <summary>
	/// Set while a hit shake tween runs and cleared by the CarHuslted tween callback.
	/// </summary>
	private bool doHustle;
	
	public float CarMinSpeed {
		get {return carMinSpeed_;}
		set {carMinSpeed_ = value;}
	}
	
	public bool CanChangeLane {
		get {return canChangeLane_;}			
		set {canChangeLane_ = value;}
	}
	
	public bool Enemy {
		get {return enemy_;}			
		set {enemy_ = value;}
	}
	
	public bool CanFireEnemyRocket {
		get {return canFireEnemyRocket_;}			
		set {canFireEnemyRocket_ = value;}
	}
	
	public bool SingleRocketFire {
		get {return singleRocketFire_;}
		set {singleRocketFire_ = value;}
	}
	
	void Awake() {
		base.Awake();
		heroController = gameManager.GetHeroController();
		if(explodeOutOfScreen) {
			explodeOutOfScreen = false;
			CreateExplosion(0, false);
		}
		// The id keys this car's lane occupation entry, registered in Start and removed in
		// DestroyItself.
		uuid_ = System.Guid.NewGuid().ToString();
		mainTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).GetComponent<Transform>();
		coinCounterManager = GameObject.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>();
		
		// The sprite's bounds set the size used by the screen-edge tests and the rocket launch
		// point.
		vehicleHeight = GetComponent<tk2dSprite>().GetBounds().size.y;
		vehicleWidth = GetComponent<tk2dSprite>().GetBounds().size.x;
		doHustle = false;
	}
	
	void Start() {
		spawnManager.RegisterOccupation(Uuid, LanePosition, transform);
		// Tutorial cars are forced to stay in lane, never fire and not act as enemies, whatever
		// the spawner set.
		if(TutorialEnemyCar) {
			canChangeLane_ = false;
			canFireEnemyRocket_ = false;
			enemy_ = false;
		}
		if(canChangeLane_) {
			changeLaneLeft = SetChangeLaneSite();
			// Example: with changeLaneLeft true the target is the current x minus
			// SpawnParams.LANE_DIFF.
			changedLaneXPos = transform.localPosition.x + (changeLaneLeft ? -SpawnParams.LANE_DIFF : SpawnParams.LANE_DIFF);
			changeLaneDelay = UnityEngine.Random.Range(0.0f, 0.5f);
		}
		if(canFireEnemyRocket_) {
			fireRocketDelay = UnityEngine.Random.Range(0.5f, 1.0f);
			periodFireRocketDelay = UnityEngine.Random.Range(1.0f, 2.0f);
			// Each difficulty level removes a tenth of the period: 1.5 at level 3 becomes 1.5 -
			// 0.45 = 1.05; the clamp keeps it at no less than 0.7.
			periodFireRocketDelay = periodFireRocketDelay - GameManager.DIFFICULTY_LEVEL*periodFireRocketDelay/10.0f;
			if(periodFireRocketDelay < 0.7f) {
				periodFireRocketDelay = 0.7f;
			}
		}
		
		if(Enemy) {
			heroController.EnemyIsComing();
			if(!TutorialEnemyCar) {
				enemyNitroTrailController = Utils.FindChild(gameObject, Params.ENEMY_NITRO_TRAIL_NAME).GetComponent<EnemyNitroTrailController>();
				enemyNitroTrailController.HideNitroTrail();
			}
		}
		
		CarMinSpeed = BASE_CAR_MIN_SPEED;
		// take into account difference between heros speed diff and bonus diff
		// heros speed diff:
		float heroMaxMinDiff = HeroController.THE_MOST_MIN_HERO_SPEED - (HeroController.MAX_HERO_SPEED - HeroController.MIN_HERO_SPEED);
		CarMinSpeed = BASE_CAR_MIN_SPEED + heroMaxMinDiff;
		CarMinSpeed = BASE_CAR_MIN_SPEED;
		Debug.Log("BASE_CAR_MIN_SPEED -> " + BASE_CAR_MIN_SPEED + " | CarMinSpeed -> " + CarMinSpeed + " | heroMaxMinDiff -> " + heroMaxMinDiff);
		
		// With zero base speed and no hero bonus in Update, a tutorial car has no downward motion
		// of its own.
		if(TutorialEnemyCar) {
			CarMinSpeed = 0;
		}
		
		// Gun hits needed to destroy the car: 1 for a tutorial car, 3 for an enemy, 2 for a plain
		// car.
		if(TutorialEnemyCar) {
			AllowedGunHits = 1;
		} else {
			AllowedGunHits = (enemy_) ? 3 : 2;
		}
	}
	
	private bool enemyCarOnScreen;
	private EnemyNitroTrailController enemyNitroTrailController;
	void Update() {
		// Half the hero's speed above its minimum is added, e.g. 20 above the minimum adds 10
		// units per second.
		float heroDiff = (TutorialEnemyCar) ? 0 : (GameManager.CURRENT_HERO_SPEED - HeroController.MIN_HERO_SPEED) / 2;
		float carSpeedInSeconds = carMinSpeed_ + heroDiff;
		// reset speed of enemy car when it is not on the screen 
		// to catch it from different actual value
		if(!enemyCarOnScreen) {
			tempEnemyCarGoDownSpeed = carSpeedInSeconds;
		}
		// An enemy first moves at the reset speed, then on screen loses a tenth of it each frame
		// (200, 180, 162 and so on); at 1 or below it creeps down at 1 unit per second until it
		// climbs.
		if(enemy_) {
			if(canEnemyGoUp == false) {
				if(tempEnemyCarGoDownSpeed > 1) {
					if(enemyCarOnScreen) {
						tempEnemyCarGoDownSpeed = tempEnemyCarGoDownSpeed - tempEnemyCarGoDownSpeed/10;
						if(tempEnemyCarGoDownSpeed < 1) {
							tempEnemyCarGoDownSpeed = 1;
						}
					}
					transform.Translate( Vector3.down * Time.deltaTime * tempEnemyCarGoDownSpeed*GameManager.SPEED_UP_MULTIPLIER, Space.World);
				} else {
					tempEnemyCarGoDownSpeed = 0;
					// enemyCarStandsStill ensures the climb coroutine is started only once.
					if(enemyCarStandsStill == false) {
						enemyCarStandsStill = true;
						MoveEnemyCar();
					}
					transform.Translate( Vector3.down * Time.deltaTime * 1, Space.World);
				}
			} else {
				// Climb speed starts at 10 and grows by 5 every frame, so the acceleration depends
				// on frame rate.
				tempEnemyCarGoUpSpeed = tempEnemyCarGoUpSpeed + 5;
				transform.Translate( Vector3.up * Time.deltaTime * (tempEnemyCarGoUpSpeed)*GameManager.SPEED_UP_MULTIPLIER, Space.World);
			}
		} else {
			transform.Translate( Vector3.down * Time.deltaTime * carSpeedInSeconds*GameManager.SPEED_UP_MULTIPLIER, Space.World);
		}
		// Latched once; after this the down speed decays instead of being reset every frame.
		if(enemyCarOnScreen == false && IsEnemyOnScreen()) {
			enemyCarOnScreen = true;
		}
		
		if(IsOutOfBottom()) {
			DestroyItself();
		}
		
		// A climbing enemy is removed once it has passed the top edge by 1.5 car heights.
		if(canEnemyGoUp && IsOutOfTop()) {
			DestroyItself();
		}
		
		if(IsOnScreen()) {
			if(canChangeLane_) {
				tempChangeLaneDelay += Time.deltaTime;
				// The slide waits for its delay and stops as soon as IsLaneChanged reports the
				// target reached, which also clears canChangeLane_.
				if((tempChangeLaneDelay >= changeLaneDelay) && !IsLaneChanged()) {
					if(changeLaneLeft) {
						// Sideways speed is a third of CarMinSpeed, e.g. 50 units per second for
						// 150.
						transform.Translate( Vector3.left * Time.deltaTime * (CarMinSpeed/3), Space.World);
					} else {
						transform.Translate( Vector3.right * Time.deltaTime * (CarMinSpeed/3), Space.World);
					}
				}
			}
			if(canFireEnemyRocket_ && !rocketFired && IsOnScreen()) {
				tempFireRocketDelay += Time.deltaTime;
				if(tempFireRocketDelay >= fireRocketDelay) {
					FireEnemyRocket();
					// With single fire the latch stops further rockets; otherwise the timer
					// restarts with a new delay from SpawnManager.GetRandValueFair.
					rocketFired = SingleRocketFire;
					if(SingleRocketFire) {
						rocketFired = true;
					} else {
						tempFireRocketDelay = 0f;
						fireRocketDelay = SpawnManager.GetRandValueFair(periodFireRocketDelay, 7.0f);
					}
				}
			}
		}
	}
	
	public bool IsOutOfTop() {
		// The car counts as gone only when its position is more than 1.5 heights above the screen
		// height.
		return (transform.localPosition.y > GScreen.height + vehicleHeight*3/2);
	}

	
	/// <summary>
	/// The random 0.5 to 2 second delay is used only by enemies that are not changing lane.
	/// </summary>
	private void MoveEnemyCar() {
		float goUpDelay = UnityEngine.Random.Range(0.5f, 2.0f);
		StartCoroutine(EnemyCarGoesUp(goUpDelay));
	}
	
	private float tempEnemyCarGoDownSpeed;
	private bool enemyCarStandsStill;
	private bool canEnemyGoUp;
	private float tempEnemyCarGoUpSpeed = 10f;
	/// <summary>
	/// A lane-changing enemy checks every half second until the slide ends, and any other enemy
	/// waits the given delay. Either path then sets canEnemyGoUp, which switches Update to the
	/// climb.
	/// </summary>
	IEnumerator EnemyCarGoesUp(float goUpDelay) {
		if(canChangeLane_) {
			while(!IsLaneChanged()) {
				yield return new WaitForSeconds(0.5f);
			}
			canEnemyGoUp = true;
			if(!TutorialEnemyCar) {
				enemyNitroTrailController.ShowNitroTrail();
			}
		} else {
			yield return new WaitForSeconds(goUpDelay);
			canEnemyGoUp = true;
			if(!TutorialEnemyCar) {
				enemyNitroTrailController.ShowNitroTrail();
			}
		}
	}
	
	private void FireEnemyRocket() {
		GameObject rocketGO = Instantiate(enemyRocketPrefab) as GameObject;
		// The rocket starts at the car's x, half a car height below its centre, on the cars' z
		// layer, parented to the main camera transform.
		Vector3 rocketLocalPos = new Vector3(transform.localPosition.x, transform.localPosition.y - vehicleHeight/2, SpawnParams.Z_CARS_VALUE);
		rocketGO.transform.parent = mainTransform;
		rocketGO.transform.localPosition = rocketLocalPos;
		PortingHelper.ScaleNormal(rocketGO.transform);
		MusicManager.GetInstance().PlaySound("rocket_launch", 1.0f);
	}

	/// <summary>
	/// Lane 0 always turns right and lane 2 always left; lane 1 turns left when Range(0, 20) gives
	/// 11 to 19, 9 of the 20 values. Any other lane keeps the default of left.
	/// </summary>
	private bool SetChangeLaneSite() {
		bool left = true;
		if(LanePosition == 0) {
			left = false;
		} else if(LanePosition == 1) {
			int rand = UnityEngine.Random.Range(0, 20);
			left = (rand > 10);
		} else if(LanePosition == 2) {
			left = true;
		}
		return left;
	}
	
	/// <summary>
	/// Besides reporting arrival, this clears CanChangeLane, so the sideways slide happens at most
	/// once.
	/// </summary>
	private bool IsLaneChanged() {
		bool changed = false;
		float currentCarPosX = transform.localPosition.x;
		if(changeLaneLeft) {
			if(currentCarPosX <= changedLaneXPos) {
				changed = true;
			}
		} else {
			if(currentCarPosX >= changedLaneXPos) {
				changed = true;
			}
		}
		if(changed) {
			CanChangeLane = false;
		}
		return changed;
	}
	
	/// <summary>
	/// Fully on screen means the car's y is below the screen height minus half the car height.
	/// </summary>
	private bool IsOnScreen() {
		return (transform.localPosition.y < GScreen.height - vehicleHeight/2);
	}
	
	/// <summary>
	/// Explosions stay audible slightly longer, until y is within half a car height above the
	/// screen height.
	/// </summary>
	private bool IsOnScreenForExplosion() {
		return (transform.localPosition.y < GScreen.height + vehicleHeight/2);
	}
	
	/// <summary>
	/// An enemy counts as arrived only once its y is below the screen height minus two thirds of
	/// its height.
	/// </summary>
	private bool IsEnemyOnScreen() {
		return (transform.localPosition.y < GScreen.height - vehicleHeight/1.5f);
	}
	
	/// <summary>
	/// Enemy cars ignore enemy rockets, and shields only affect enemy cars.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "rocket") {
			Destroy(other.gameObject);
			CarHitByRocket();
		} else if(other.gameObject.tag == "enemy_rocket") {
			if(!Enemy) {
				Destroy(other.gameObject);
				CarHitByEnemyRocket();
			}
		} else if(other.gameObject.tag == "hero") {
			CarHitByHero();
		} else if(other.gameObject.tag == "car") {
			CarHitByCar();
		} else if(other.gameObject.tag == "obstacle") {
			CarHitByObstacle();
		} else if(other.gameObject.tag == "shield") {
			if(Enemy) {
				CarHitByObstacle();
			}
		} else if(other.gameObject.tag == "bullet") {
			CarHitByBullet(other.gameObject);
		}
	}
	
	/// <summary>
	/// Each bullet takes one hit. At zero the collider is removed first, so no further triggers
	/// arrive during the explosion.
	/// </summary>
	private void CarHitByBullet(GameObject other) {
		AllowedGunHits--;
		if(AllowedGunHits == 0) {
			Destroy(gameObject.GetComponent<BoxCollider>());
			if(!TutorialEnemyCar) {
				if(Enemy) {
					ShowFlyingPoints(true, 5);
				} else {
					ShowFlyingPoints(false, 50);
				}
			}
			if(enemy_ && !TutorialEnemyCar) {
				enemyNitroTrailController.HideNitroTrail();
			}
			CreateExplosion(GetExplosionSpeed(), true);
			if(IsOnScreenForExplosion()) {
				MusicManager.GetInstance().PlaySound("explosion");
			}
		} else {
			// With the counts set in Start, only a car that started with 3 hits reaches 2 here.
			// Its speed shifts by -50 or +50 with equal odds (0–4 or 5–9).
			if(!TutorialEnemyCar && AllowedGunHits == 2) {
				float carSpeedShift = (UnityEngine.Random.Range(0, 10) < 5) ? -50 : 50;
				carMinSpeed_ = carMinSpeed_ + carSpeedShift;
			}
			
			Vector3 otherPos;
			if(PortingHelper.RES == Res.RES_AND_1920x1080) {
				otherPos = other.gameObject.transform.position;
			} else {
				otherPos = other.gameObject.transform.position;
			}
			// The small explosion appears where the bullet was, 2 units nearer the camera than the
			// cars' layer.
			Vector3 smallExplosionPos = new Vector3(otherPos.x, otherPos.y, SpawnParams.Z_CARS_VALUE-2);
			Instantiate(smallExplosionPrefab, smallExplosionPos, Quaternion.identity);
			if(!TutorialEnemyCar) {
				HustleCar(Enemy, AllowedGunHits);
			}
		}
		// The bullet is destroyed whether or not the car survives.
		Destroy(other.gameObject);
	}
	
	/// <summary>
	/// Shakes the car with a rotation punch, smaller and shorter for enemies. A non-enemy with 2
	/// hits left is also pushed a third of its height sideways: right from lane 0, left from lane
	/// 2, either way from lane 1.
	/// </summary>
	private void HustleCar(bool enemy, int gunHitsNum) {
		doHustle = true;
		float translateX = vehicleHeight;
		if(LanePosition == 1) {
			translateX = UnityEngine.Random.Range(0, 20) > 10 ? vehicleHeight : -vehicleHeight;
		} else if(LanePosition == 2) {
			translateX = -vehicleHeight;
		}
		translateX = transform.localPosition.x + translateX/3;
		if(enemy) {
			iTween.PunchRotation(gameObject, iTween.Hash("x", 0, "y", 0, "z", 10, "time", 3f, "oncomplete", "CarHuslted"));
		} else {
			iTween.PunchRotation(gameObject, iTween.Hash("x", 0, "y", 0, "z", 20, "time", 5f, "oncomplete", "CarHuslted"));
			if(gunHitsNum == 2) {
				iTween.MoveTo(gameObject, iTween.Hash("x", translateX, "time", 1f));
			}
		}
	}
	
	/// <summary>
	/// iTween calls this by its name string given in HustleCar, so renaming it means changing that
	/// string too.
	/// </summary>
	public void CarHuslted() {
		doHustle = false;
	}
	
	private void CarHitByRocket() {
		Destroy(gameObject.GetComponent<BoxCollider>());
		if(!TutorialEnemyCar) {
			if(Enemy) {
				ShowFlyingPoints(true, 5);
			} else {
				ShowFlyingPoints(false, 50);
			}
		}
		if(enemy_ && !TutorialEnemyCar) {
			enemyNitroTrailController.HideNitroTrail();
		}
		CreateExplosion(GetExplosionSpeed(), true);
		if(IsOnScreenForExplosion()) {
			MusicManager.GetInstance().PlaySound("explosion");
		}
	}
	
	private void CarHitByEnemyRocket() {
		Destroy(gameObject.GetComponent<BoxCollider>());
		if(enemy_ && !TutorialEnemyCar) {
			enemyNitroTrailController.HideNitroTrail();
		}
		CreateExplosion(GetExplosionSpeed(), true);
		if(IsOnScreenForExplosion()) {
			MusicManager.GetInstance().PlaySound("explosion");
		}
	}
	
	private void CarHitByHero() {
		// A protected hero passes through without destroying this car.
		if(!heroController.Protected) {
			Destroy(gameObject.GetComponent<BoxCollider>());
			if(enemy_ && !TutorialEnemyCar) {
				enemyNitroTrailController.HideNitroTrail();
			}
			CreateExplosion(GetExplosionSpeed(), true);
			if(IsOnScreenForExplosion()) {
				MusicManager.GetInstance().PlaySound("explosion");
			}
		}
	}
	
	private void CarHitByCar() {
		// Enemy cars survive collisions with other cars.
		if(!enemy_) {
			Destroy(gameObject.GetComponent<BoxCollider>());
			CreateExplosion(GetExplosionSpeed(), true);
			if(IsOnScreenForExplosion()) {
				MusicManager.GetInstance().PlaySound("explosion");
			}
		}
	}

	private void CarHitByObstacle() {
		// Obstacles only destroy a car that is already on screen.
		if(!IsOnScreen()) {
			return;
		}
		Destroy(gameObject.GetComponent<BoxCollider>());
		if(enemy_ && !TutorialEnemyCar) {
			enemyNitroTrailController.HideNitroTrail();
		}
		CreateExplosion(GetExplosionSpeed(), true);
		if(IsOnScreenForExplosion()) {
			MusicManager.GetInstance().PlaySound("explosion");
		}
	}
	
	/// <summary>
	/// Removing the car after its explosion also clears its spawn and occupation records through
	/// DestroyItself.
	/// </summary>
	public override void ExplosionComplete() {
		Debug.Log("[CAR] Explosion Complete");
		DestroyItself();
	}
	
	/// <summary>
	/// The explosion drifts down with the car: for example 150 + 30/3 = 160 when the hero is 30
	/// above its minimum; tutorial explosions stay still.
	/// </summary>
	private float GetExplosionSpeed() {
		float heroCarSpeedShift = (GameManager.CURRENT_HERO_SPEED - HeroController.MIN_HERO_SPEED) / 3;
		return (TutorialEnemyCar) ? 0 : CarMinSpeed + heroCarSpeedShift;
	}
	
	/// <summary>
	/// An enemy also clears the static SpawnParams.ENEMY_CAR_SPAWN flag before the spawn manager
	/// forgets the object and its lane occupation.
	/// </summary>
	public void DestroyItself() {
		if(Enemy) {
			Debug.Log("[ENEMY CAR] SpawnParams.ENEMY_CAR_SPAWN = false");
			SpawnParams.ENEMY_CAR_SPAWN = false;
		}
		spawnManager.RemoveSpawnedItem(gameObject);
		if(uuid_ != null) {
			spawnManager.RemoveOccupation(uuid_);
		}

		Destroy(gameObject);
	}
}
