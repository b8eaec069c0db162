/*
 * Drives the player's car. Awake caches scene objects looked up by name, and ResetHero loads speed
 * limits, fire rate and saved rocket and shield counts from CarInfo and PersistManager.
 * FixedUpdate runs the speed state machine: it ramps up to minimum speed, then speeds up while the
 * screen is touched and slows back to minimum when it is not. It also updates gear and speedometer
 * and spawns bullets while fire is held. Update steers and tilts the car from the accelerometer
 * inside the middle 80% of the screen. Trigger hits blow the car up unless Protected, and
 * coroutines switch Protected on for the shield and revive periods.
 */
using UnityEngine;
using System.Collections;

public class HeroController : AbstractSpawnedItem {
	
	/// <summary>
	/// Copied from CarInfo.Ammo on each reset; it only selects FIRE_TIME.
	/// </summary>
	public static int BULLET_SPEED;
	/// <summary>
	/// Seconds between bullets. ResetHero overwrites it for BULLET_SPEED 1, 2 or 3 and keeps the
	/// previous value for any other value.
	/// </summary>
	private static float FIRE_TIME = 0.3f;
	
	public static float THE_MOST_MIN_HERO_SPEED = 500;
	/// <summary>
	/// Static copies of CarInfo speeds, refreshed in ResetHero; every speed step below clamps to
	/// them.
	/// </summary>
	public static float MAX_HERO_SPEED;
	public static float MIN_HERO_SPEED;
	
	private HeroCarInfo carInfo_;
	private HeroState hstate;
	private Vector3 initialPosition;
	
	private float spriteWidth;
	private float spriteHeight;
	
	private float currentSpeed_;
	private int rocketsNum_;
	private int shieldNum_;
	private bool protected_;
	private int gearNum_;
	private int currentGear_;
	private bool reviving_;
	
	private SpeedometerManager speedometerManager;
	private RocketLauncherButtonManager rocketButton;
	private ShieldButtonManager shieldButton;
	private CoinCounterManager coinCounterManager;
	private ShieldController shieldController;
	private NitroTrailController nitroTrailController;
	private HeroFadingController fadingController;
	public GameObject rocketPrefab;
	//For fire
	public GameObject bulletPrefab;
	private Transform cameraTransform;
	private bool fire;
	private float fireDeltaTime;
	private PoliceLightsController policeLightsController;
	
	/// <summary>
	/// Speed added per fixed step while in HERO_ACCEL_TO_MIN. With a MinSpeed of 500, it takes 5
	/// steps after the tutorial and 50 during it.
	/// </summary>
	private float accelToMin;
	
	public HeroCarInfo CarInfo
	{
		get{ return carInfo_; }
		set{ carInfo_ = value; }
	}
	
	public HeroState HState
	{
		get{return hstate;}
		set
		{ 
			hstate = value;
			// Only assignments through HState are logged; several methods write hstate directly.
			Debug.Log("HeroState: "+hstate);
		}
	}
	
	public float CurrentSpeed
	{
		get{return currentSpeed_;}
		set{currentSpeed_ = value;}
	}
	
	public int RocketsNum
	{
		get{return rocketsNum_;}
		set{rocketsNum_ = value;}
	}
	
	public int ShieldsNum
	{
		get{return shieldNum_;}
		set{shieldNum_ = value;}
	}
	
	public bool Protected
	{
		get{return protected_;}
		set{protected_ = value;}
	}
	
	public int GearNum
	{
		get{return gearNum_;}
		set{gearNum_ = value;}
	}
	
	public int CurrentGear
	{
		get{return currentGear_;}
		set{currentGear_ = value;}
	}
	
	public bool Reviving
	{
		get{return reviving_;}
		set{reviving_ = value;}
	}
	
	// Use this for initialization
	private new void Awake()
	{
		base.Awake();
		
		// Spawned rockets and bullets are parented to this camera transform.
		cameraTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).GetComponent<Transform>();
		
		// Resting height: MoveUpAndDown sinks back to it, and MoveUpForRevive climbs until it
		// passes it.
		initialPosition = transform.position;
		spriteWidth = GetComponent<tk2dSprite>().GetBounds().size.x;
		spriteHeight = GetComponent<tk2dSprite>().GetBounds().size.y;
		
        fadingController = GetComponent<HeroFadingController>();
		
		policeLightsController = GameObject.Find(Params.POLICE_LIGHTS_NAME).GetComponent<PoliceLightsController>();
		policeLightsController.HideLights();
		
		shieldController = GameObject.Find(Params.SHIELD_NAME).GetComponent<ShieldController>();
		nitroTrailController = GameObject.Find(Params.NITRO_TRAIL_NAME).GetComponent<NitroTrailController>();
		
		speedometerManager = GameObject.Find(Params.SPEEDOMETER_NAME).GetComponent<SpeedometerManager>();
		rocketButton = GameObject.Find(Params.ROCKET_LAUNCHER_NAME).GetComponent<RocketLauncherButtonManager>();
		shieldButton = GameObject.Find(Params.SHIELD_BUTTON_NAME).GetComponent<ShieldButtonManager>();
		coinCounterManager = GameObject.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>();
		
		shieldController.HideShield();
		nitroTrailController.HideNitroTrail();
		
		if(PersistManager.IsTutorialDone())
		{
			accelToMin = 100;
		}
		else
		{
			accelToMin = 10;
		}
		
		// Start's ResetHero then moves the hero on to HERO_ACCEL_TO_MIN.
		HState = HeroState.HERO_STOPPED;
	}
	
	private new void Start () 
	{
		ResetHero();
	}
	
	/// <summary>
	/// Restores the starting state and is also used by ReviveHero, which then overrides speed and
	/// state. carInfo_ must be set before this runs, because Ammo, MaxSpeed and MinSpeed are read
	/// from it.
	/// </summary>
	private void ResetHero()
	{
		HState = HeroState.HERO_ACCEL_TO_MIN;
		currentSpeed_ = 0;
		currentGear_ = 1;
		gearNum_ = 5;
		RocketsNum = PersistManager.GetRockets();
		ShieldsNum = PersistManager.GetShields();
		Reviving = false;
		BULLET_SPEED = carInfo_.Ammo;
		MAX_HERO_SPEED = carInfo_.MaxSpeed;
		MIN_HERO_SPEED = carInfo_.MinSpeed;
		lightsOn = false;
		breaksSoundPlaying = false;
		GameManager.SCREEN_TOUCHED = false;
		
		Debug.Log("MAX_HERO_SPEED -> "+MAX_HERO_SPEED);
		Debug.Log("MIN_HERO_SPEED -> "+MIN_HERO_SPEED);
		
		// For example, Ammo 3 gives a bullet every 0.1 s once the fire timer passes it.
		if(BULLET_SPEED == 1)
		{
			FIRE_TIME = 0.3f;
		}
		else if(BULLET_SPEED== 2)
		{
			FIRE_TIME = 0.2f;
		}
		else if(BULLET_SPEED == 3)
		{
			FIRE_TIME = 0.1f;
		}
	}
	
	public void SpeedUp()
	{
		nitroTrailController.ShowNitroTrail();
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.ACC_ENGINE_THEME,
                                                0.05f);
	}
	
	public void SpeedDown()
	{
		nitroTrailController.HideNitroTrail();
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.IDLE_ENGINE_THEME,
                                               0.05f);
	}
	
	public void FireRocket()
	{
		Vector3 initialPosition;
		
		// Spawns the rocket one sprite height above the car, or 1.5 heights at 1920x1080.
		if(PortingHelper.RES == Res.RES_AND_1920x1080)
		{
			initialPosition = new Vector3(transform.position.x, 
											transform.position.y + (spriteHeight*3/2), 
											transform.position.z);	
		}
		else
		{
			initialPosition = new Vector3(transform.position.x, 
											transform.position.y + spriteHeight, 
											transform.position.z);	
		}

		GameObject rocket = Instantiate(rocketPrefab, 
											initialPosition, 
											Quaternion.identity) as GameObject;
		rocket.transform.parent = cameraTransform;
		PortingHelper.ScaleNormal(rocket.transform);
		
		// The pre-decrement saves the already reduced count.
		PersistManager.SetRockets(--RocketsNum);
		
        MusicManager.GetInstance().PlaySound("rocket_launch",
                                                1f);

	}
	
	//For fire
	public void FireDown()
	{
		fire = true;
	}
	public void FireUp()
	{
		fire = false;
	}
	
	private void AccelerateToMin()
	{
		// A step can overshoot. For example, at 480 with MIN 500 and accelToMin 100 the speed
		// becomes 580, and the next step snaps it back to 500.
		if(currentSpeed_ < MIN_HERO_SPEED)
		{
			CurrentSpeed += accelToMin;
		}
		else
		{
			CurrentSpeed = MIN_HERO_SPEED;
			hstate = HeroState.HERO_RACING_MIN;
			
			// This switches state directly, so FixedUpdate's second check starts touch driving in
			// this same step.
			gameManager.HeroAcceleratedToMin();
		}
		
		// Written each step so other objects can read the hero's speed from GameManager.
		GameManager.CURRENT_HERO_SPEED = CurrentSpeed;
	}
	
	private void AccelerateToMax()
	{
		if(currentSpeed_ < MAX_HERO_SPEED)
		{
			CurrentSpeed += CarInfo.AccelIncrement;
			
			if(GameManager.STATE == GameManager.GameState.GAME_TUTORIAL
				&& TutorialController.PART == TutorialController.TutorialPart.TUT_2_ACCEL)
			{
				// One fifth of the speed range. With MIN 500 and MAX 1000 that is 100, so part 3
				// is requested on every accelerating step once speed passes MinSpeed + 100.
				float shiftSpeed = (MAX_HERO_SPEED-MIN_HERO_SPEED)/5.0f;
				
				if(CurrentSpeed - CarInfo.MinSpeed > shiftSpeed)
				{
					gameManager.GetTutorialController().ShowTutorialPart(3);
				}
			}
		}
		else
		{
			// At or above the maximum, this branch runs on each fixed step while the screen stays
			// touched, restarting the max engine theme request each time.
			CurrentSpeed = CarInfo.MaxSpeed;
			hstate = HeroState.HERO_RACING_MAX;
			MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MAX_ENGINE_THEME,
                                                 	0.05f);
		}
		
		//make street/hero move faster
		GameManager.CURRENT_HERO_SPEED = CurrentSpeed;
	}
	
	private void DecelerateToMin()
	{
		// Speed can drop one step below MIN before snapping back. For example, 530 with
		// DecelIncrement 50 gives 480, and the next step snaps to 500.
		if(currentSpeed_ > MIN_HERO_SPEED && currentSpeed_ <= MAX_HERO_SPEED)
		{
			CurrentSpeed = CurrentSpeed - carInfo_.DecelIncrement;
		}
		else
		{
			CurrentSpeed = MIN_HERO_SPEED;
			hstate = HeroState.HERO_RACING_MIN;
		}
		
		//make street/hero move faster
		GameManager.CURRENT_HERO_SPEED = CurrentSpeed;
	}
	
	private void MoveUpAndDown()
	{
		// While touched, the car rises 1.5 units per fixed step up to height/7 on tablets or
		// height/11 otherwise. The cap is checked before moving, so it can be passed by up to 1.5.
		// When released, the car sinks 1 unit per step to initialPosition.
		if(GameManager.SCREEN_TOUCHED)
		{
			float newY = transform.position.y;
			if(PortingHelper.TABLET == true)
			{
				if(newY <= GScreen.height/7.0f)
				{
					transform.Translate(Vector3.up * 1.5f, Space.Self);
				}
			}
			else
			{
				if(newY <= GScreen.height/11.0f)
				{
					transform.Translate(Vector3.up * 1.5f, Space.Self);
				}
			}
		}
		else
		{
			if(transform.position.y > initialPosition.y)
			{
				transform.Translate(Vector3.down * 1.0f, Space.Self);
			}
		}
	}
	
	private void MoveUpForRevive()
	{
		float newY = transform.position.y;
		// The revive climb starts below the screen, and Reviving is cleared once the car passes
		// its resting height.
		if(newY <= initialPosition.y)
		{
			transform.Translate(Vector3.up * 1.5f * GameManager.SPEED_UP_MULTIPLIER, Space.Self);
		}
		else
		{
			Reviving = false;	
		}
	}
	
	private void UpdateGear()
	{
		// Below MIN the previous gear is kept.
		if(currentSpeed_ < MIN_HERO_SPEED) return;
		
		// Gear thresholds are MIN + i*period. With MIN 500, MAX 1000 and 5 gears the period is
		// 125, so 700 is gear 2, 760 is gear 3, and 1000 is gear 5.
		float speedShiftPeriod = (MAX_HERO_SPEED - MIN_HERO_SPEED)/(gearNum_-1);
		
		for(int i = 1; i <= gearNum_; ++i)
		{
			float curGearSpeed = MIN_HERO_SPEED+i*speedShiftPeriod;
			if(currentSpeed_ < curGearSpeed)
			{
				currentGear_ = i;
				break;
			}
			else
			{
				currentGear_ = i+1;	
			}
		}
	}
	
	private void FixedUpdate()
	{
		// Order matters: revive climb, then the ramp to minimum, then touch-driven movement and
		// speed, then gear and speedometer, then firing.
		if(GameManager.CanHeroDrive() == false) return;
		
		if(Reviving)
		{
			MoveUpForRevive();
		}
		
		if(hstate == HeroState.HERO_ACCEL_TO_MIN)
		{
			AccelerateToMin();
		}
		
		if(hstate != HeroState.HERO_ACCEL_TO_MIN)
		{
			MoveUpAndDown();
			
			if(GameManager.SCREEN_TOUCHED)
			{
				AccelerateToMax();
			}
			else
			{
				DecelerateToMin();
			}
		}
		
		UpdateGear();
		speedometerManager.UpdateSpeedometer(currentSpeed_, MAX_HERO_SPEED, currentGear_, MIN_HERO_SPEED);
		
		//For fire
		if(fire)
		{
			// The timer only grows while fire is held and is not cleared on release, so leftover
			// time carries into the next press.
			fireDeltaTime += Time.fixedDeltaTime;
			if(fireDeltaTime > FIRE_TIME)
			{
				fireDeltaTime = 0;
				
				Vector3 initialPosition;
				
				if(PortingHelper.RES == Res.RES_AND_1920x1080)
				{
					initialPosition = new Vector3(transform.position.x, 
											transform.position.y + (spriteHeight*4/3), 
											transform.position.z);		
				}
				else
				{
					initialPosition = new Vector3(transform.position.x, 
											transform.position.y + spriteHeight, 
											transform.position.z);	
				}
				
				GameObject bullet = Instantiate(bulletPrefab, 
											initialPosition, 
											Quaternion.identity) as GameObject;
				bullet.transform.parent = cameraTransform;
				PortingHelper.ScaleNormal(bullet.transform);
				
				// Once any bullet has been shot this stays true for the object's lifetime, so part
				// 4 is requested on every held-fire step during TUT_3_GUN.
				tutorialShooting = true;
				
				MusicManager.GetInstance().PlaySound("explosion3_ok", 0.25f);
			}
			
			if(GameManager.STATE == GameManager.GameState.GAME_TUTORIAL
				&& TutorialController.PART == TutorialController.TutorialPart.TUT_3_GUN
				&& tutorialShooting)
			{
				gameManager.GetTutorialController().ShowTutorialPart(4);	
			}
		}
	}
	
	private float t1;
	private float t2;
	private float showTime;
	//for accelerometer
	private float previousAccelY;
	private float accelYDelta;
	private bool breaksSoundPlaying;
	private bool lightsOn;
	private bool tutorialShooting;
	private void Update()
	{
		if(GameManager.CanHeroDrive() == false) return;
		// Steering is skipped until the car has some speed.
		if(currentSpeed_ <= 0) return;
		
		//Accelerometer
		float accelY = Input.acceleration.y;
		
		accelYDelta = Mathf.Abs(accelY-previousAccelY);
			
		float accelAbsY = Mathf.Abs(accelY);
		
		// The lerp factor is the frame time, so the tilt follows the new reading only a little
		// each frame.
		float y = Mathf.Lerp(previousAccelY, accelY, Time.deltaTime);
		previousAccelY = accelY;
		
		// K runs from 0 at MIN to 1 at MAX, and is negative while still ramping to the minimum.
		float K = (CurrentSpeed - MIN_HERO_SPEED)/(MAX_HERO_SPEED - MIN_HERO_SPEED);
		
		float initialX = transform.position.x;
		bool runGAME = true;
		// Keeps the sprite inside 10%–90% of the screen width. When the car is pushed back inside,
		// steering and tilt are skipped for that frame.
		if(initialX < GScreen.width*0.1f + spriteWidth/2)
		{
			runGAME = false;
			transform.position = new Vector3(GScreen.width*0.1f + 1f + spriteWidth/2,
												transform.position.y,
												transform.position.z);
		}
		if(initialX > GScreen.width*0.9f - spriteWidth/2)
		{
			runGAME = false;
			transform.position = new Vector3(GScreen.width*0.9f - 1f - spriteWidth/2,
												transform.position.y,
												transform.position.z);
		}
		
		if(runGAME == true)
		{
			if(accelAbsY > 0.01)
			{
				if(GameManager.STATE == GameManager.GameState.GAME_TUTORIAL
					&& TutorialController.PART == TutorialController.TutorialPart.UNKNOWN
					&& Params.TOUCHABLE == true
					&& accelAbsY > 0.2f)
				{
					gameManager.GetTutorialController().ShowTutorialPart(2);
				}
				
				// Not scaled by frame time. For example, K 0.5 and accelY 0.2 move the car 3 units
				// left per frame.
				float x = 10.0f + K*10.0f;
		  		transform.Translate(Vector3.left * accelY * x, Space.World);
			}
		}
		
		// Steering reacts above 0.01, but tilt is zeroed below 0.05, so small tilts move the car
		// without rotating it.
		if(accelAbsY < 0.05)
		{
			accelY = 0f;
			y = 0f;
		}
		
		if(runGAME == false)
		{
			accelY = 0f;
			y = 0f;
		}
		
		if(runGAME == true)
		{
			transform.eulerAngles = new Vector3(0f, 0f, y * (5 + K*7));
		}
		
		// A jump of 0.25 or more between two frames' readings plays the brakes sound, at most once
		// per second.
		if(accelYDelta >= 0.25f && !breaksSoundPlaying)
		{
			breaksSoundPlaying = true;
			
			StartCoroutine(PlayBreaks());
		}
		
		// A constant rightward drift of 0.1 units per second.
		transform.Translate(Vector3.right * Time.deltaTime * 0.1f, Space.World);
	}
	
	private IEnumerator PlayBreaks()
	{
		MusicManager.GetInstance().PlaySound("breaks",
                                                0.7f);
		
		yield return new WaitForSeconds(1.0f);
		breaksSoundPlaying = false;
	}
	
	void OnTriggerEnter(Collider other) 
	{	
		// Tags not listed here are ignored.
		if(other.gameObject.tag == "car" || other.gameObject.tag == "enemy_car")
		{
			HeroHitByCar();
		}
		else if(other.gameObject.tag == "coin")
		{
			CoinCollected(other.gameObject);
		}
		else if(other.gameObject.tag == "obstacle")
		{
			HeroHitByObstacle(other.gameObject);
		}
		else if(other.gameObject.tag == "enemy_rocket")
		{
			HeroHitByEnemyRocket(other.gameObject);
		}
	}
	
	private void HeroHitByCar()
	{	
		Debug.Log("Hero hit by another car");
		
		// Unprotected, the car explodes and ExplosionComplete follows. Protected, the car blinks
		// for one second unless it is already fading.
		if(!Protected)
		{
			nitroTrailController.HideNitroTrail();
			policeLightsController.HideLights();
			CreateExplosion(0, true);
			
			MusicManager.GetInstance().PlaySound("explosion");
		} 
		else
		{
            if(!fadingController.isTweening)
            {
                StartCoroutine(HeroFading());
            }
		}
	}
	
	private IEnumerator HeroFading()
	{
        fadingController.StartFading();
		
		//this is needed to avoid second times hitting within one hit
		yield return new WaitForSeconds(1.0f);
		fadingController.StopFading();
	}
	
	private IEnumerator HeroFadingForRevive(float fadeTime)
	{
		fadingController.StartFading();
		
		//this is needed to avoid second times hitting within one hit
		yield return new WaitForSeconds(fadeTime);
		fadingController.StopFading();
		
		ReviveProcessDone();
	}
	
	private void HeroHitByObstacle(GameObject obstacle)
	{
		Debug.Log("Hero hit by obstacle");
		
		if(!Protected)
		{
			nitroTrailController.HideNitroTrail();
			policeLightsController.HideLights();
			CreateExplosion(0, true);
			
			MusicManager.GetInstance().PlaySound("explosion");
		} 
	}
	
	private void HeroHitByEnemyRocket(GameObject enemyRocket)
	{
		Debug.Log("Hero hit by enemy rocket");
		
		if(!Protected)
		{
			nitroTrailController.HideNitroTrail();
			policeLightsController.HideLights();
			
			// The enemy rocket is only removed when the hero is unprotected.
			Destroy(enemyRocket);
			nitroTrailController.HideNitroTrail();
			CreateExplosion(0, true);
			
			MusicManager.GetInstance().PlaySound("explosion");
		} 
	}
	
	private void CoinCollected(GameObject coin)
	{
		Debug.Log("Coin collected by hero");
		
		DestroySpawnedItem(coin);
		
		// Coins count up on the counter and are only added to the saved total in
		// ExplosionComplete.
		++coinCounterManager.CoinsNum;
		MusicManager.GetInstance().PlaySound("coin_1", 0.2f);
	}
	
	private void NitroBonusCollected(GameObject bonus)
	{
		DestroySpawnedItem(bonus);
	}
	
	private void RocketBonusCollected(GameObject bonus)
	{
		DestroySpawnedItem(bonus);
		
		RocketsNum = RocketsNum + 10;
		PersistManager.SetRockets(RocketsNum);
		rocketButton.UpdateButton();
	}
	
	private void ShieldBonusCollected(GameObject bonus)
	{
		DestroySpawnedItem(bonus);
		
		ShieldsNum = ShieldsNum + 1;
		PersistManager.SetShields(ShieldsNum);
		shieldButton.UpdateButton();
	}
	
	public void ActivateShield()
	{
		// The shield lasts 10 seconds. The count is not checked here.
		StartCoroutine(StayProtected(10.0f));
	}
	
	private IEnumerator StayProtected(float immortalTime)
	{
		Protected = true;
		shieldController.ShowShield();

		// One shield is consumed and saved as soon as protection starts.
		ShieldsNum = ShieldsNum - 1;
		PersistManager.SetShields(ShieldsNum);
		shieldButton.UpdateButton();
		
		for(float t = 0; t < immortalTime; t += 1.5f)
		{
			MusicManager.GetInstance().PlaySound("shield");	
			// The shield sound plays at t = 0, 1.5, …, 9, seven times over 10 s. The last wait is
			// shortened to 1 s so the total is exactly immortalTime.
			yield return new WaitForSeconds(Mathf.Min(1.5f, immortalTime - t));
		}
		
		Protected = false;
		shieldController.HideShield();
	}
	
	public void EnemyIsComing()
	{
		// The siren and 3-second lights do not restart while the lights are already on.
		if(!lightsOn)
		{
			StartCoroutine(StartPoliceLights());	
			MusicManager.GetInstance().PlaySound("sirene", 0.7f);
		}
	}
	
	private IEnumerator StartPoliceLights()
	{
		lightsOn = true;
		policeLightsController.ShowLights();
		yield return new WaitForSeconds(3.0f);
		
		policeLightsController.HideLights();
		lightsOn = false;
	}
	
	override public void ExplosionComplete()
	{
		// Banks the run's coins before handing control to gameManager.
		PersistManager.AddGlobalCoins(coinCounterManager.CoinsNum);
		gameManager.HeroDestroyed();
	}
	
	public void ReviveHero()
	{
		// ResetHero reloads rockets and shields from storage and sets HERO_ACCEL_TO_MIN. The lines
		// below then skip the ramp by setting MinSpeed and HERO_RACING_MIN.
		ResetHero();
		
		Reviving = true;
		
		//This is needed to not continue explosion
		Protected = true;
		
		// Reactivates the object and its children before any coroutine starts, since Unity cannot
		// start coroutines on an inactive object.
		gameObject.SetActiveRecursively(true);
		
		policeLightsController.HideLights();
		shieldController.HideShield();
		
		StartCoroutine(HeroFadingForRevive(3.0f));
		
		// Starts centered 1.5 sprite heights below the screen bottom, and MoveUpForRevive then
		// climbs to the resting height.
		this.gameObject.transform.localPosition = new Vector3(GScreen.width/2,
						-spriteHeight*3/2, SpawnParams.Z_CARS_VALUE);
		CurrentSpeed = carInfo_.MinSpeed;
		HState = HeroState.HERO_RACING_MIN;
	}
	
	/// <summary>
	/// Runs after the 3-second revive fade and ends the temporary protection.
	/// </summary>
	private void ReviveProcessDone()
	{
		Reviving = false;
		Protected = false;
		
		gameManager.SetButtonsVisible(true);
	}
}
