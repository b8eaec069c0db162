/*
 * Spawns neutral cars, enemy cars, route obstacles and coins while gameplay runs and
 * SpawnItemsFlag is set. Each kind has its own time accumulator, compared with an interval held in
 * SpawnParams. Neutral and enemy spawning share the static SpawnParams.ENEMY_CAR_SPAWN flag: once
 * an enemy car appears, neutral cars and the enemy timer stop until the flag is cleared. Every
 * instantiated item is recorded in spawnedItems, which items remove themselves from. A lane
 * occupation table keyed by item uuid lets obstacle placement avoid lanes that registered items
 * hold. IncreaseDifficultyLevel and rising hero speed shorten the car and obstacle intervals.
 */
using UnityEngine;
using System.Timers;
using System.Collections.Generic;
using System;

public class SpawnManager : MonoBehaviour {

    private Transform staticCameraTransform;
    private Transform routeCameraTransform;

    public GameObject[] carPrefabs;
    public GameObject[] enemyCarPrefabs;

    public GameObject[] obstaclePrefabs;

    public GameObject coinPrefab;
    public GameObject coinLanePrefab;

    public GameObject obstacleBeachPrefab;
    public GameObject obstacleCityPrefab;
    public GameObject obstacleDesertPrefab;
    public GameObject obstacleForestPrefab;
    public GameObject obstacleMountainPrefab;
    public GameObject obstacleMountain2Prefab;

    /// <summary>
    /// Newest items are at the front. Items remove themselves through RemoveSpawnedItem when they
    /// destroy themselves.
    /// </summary>
    private LinkedList<GameObject> spawnedItems = new LinkedList<GameObject>();
	
	private bool spawnItemsFlag_;
	public bool SpawnItemsFlag {
		get { return spawnItemsFlag_; }
		set { spawnItemsFlag_ = value; }
	}
	
	/// <summary>
	/// Seconds taken off each new neutral car interval, recomputed every frame from the hero's
	/// speed.
	/// </summary>
	private float spawnCarCorrectionTime;
	private float carTime;

	private int neutralCarSpawnInRowNum;

	private float carEnemyTime;
	
	private float obstacleTime;
	private bool spawnObstacle;
    private float coinTime;
    private int coinTypeIndex;
	
	/// <summary>
	/// Keyed by item uuid. Dictionary.Add throws on a duplicate key, so a key must be removed
	/// before it is registered again.
	/// </summary>
	private Dictionary<string, LaneOccupation> occupiedLanes = new Dictionary<string, LaneOccupation>();
	
	private struct LaneOccupation {
		public int lanePosition;
		public Transform transform;
	}

    void Awake() {
        staticCameraTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).GetComponent<Transform>();
        routeCameraTransform = GameObject.Find(Params.ROUTE_CAMERA_NAME).GetComponent<Transform>();
		SpawnItemsFlag = false;
        // Runs in Awake so SpawnParams is ready before Start and before other objects' Start
        // methods read it.
        SpawnParams.SetupParams();
    }
        
	// Use this for initialization
	void Start () {
		// Start clears the enemy flag. Nothing else in this class clears it afterwards.
		SpawnParams.ENEMY_CAR_SPAWN = false;
		ResetSpawnManager();
	}

	// Update is called once per frame
	void Update() {
		if (GameManager.STATE != GameManager.GameState.GAME_PLAY)
            return;
        if (!SpawnItemsFlag)
			return;
		float deltaTime = Time.deltaTime;
		SpawnNeutralCars(deltaTime);
		SpawnEnemyCars(deltaTime);
        SpawnRouteObstacle(deltaTime);
        SpawnCoins(deltaTime);
        // Runs after the spawns, so the correction reaches the next interval drawn, not the
        // current frame's.
        UpdateCarSpawnTimes();
	}

    private void UpdateCarSpawnTimes() {
        // Maps the current speed to 0..1 between the minimum and maximum hero speed. With a base
        // interval of 4 and the speed halfway, the correction is 4 / 2 × 0.5 = 1 second.
        float ratio = (GameManager.CURRENT_HERO_SPEED - HeroController.MIN_HERO_SPEED) /
                      (HeroController.MAX_HERO_SPEED - HeroController.MIN_HERO_SPEED);
        spawnCarCorrectionTime = SpawnParams.BASE_SPAWN_CARS_TIME / 2 * ratio;
	}

	public void ResetSpawnManager () {
		occupiedLanes.Clear();
		// Car and coin accumulators start at 100 seconds instead of zero, and the obstacle
		// accumulator at 5, so the first checks compare these values with their intervals.
		carTime = 100;
		neutralCarSpawnInRowNum = 0;
		coinTime = 100;
		coinTypeIndex = 0;
		obstacleTime = 5;
		spawnCarCorrectionTime = 0;
	}

	public void IncreaseDifficultyLevel() {
		// Each level shortens the base intervals. A car base below 1.5 is redrawn with
		// GetRandValue(1, 5), giving 0.8 to 1.1. An obstacle base below 4 is redrawn with
		// GetRandValue(4, 2), giving 2 to 5.
		SpawnParams.BASE_SPAWN_CARS_TIME -= SpawnParams.SPAWN_CAR_DIFFICULTY_TIME_DECREASE;
		if (SpawnParams.BASE_SPAWN_CARS_TIME < 1.5f) {
            SpawnParams.BASE_SPAWN_CARS_TIME = GetRandValue(1f, 5);
		}
        SpawnParams.BASE_SPAWN_OBSTACLE_TIME -= SpawnParams.SPAWN_OBSTACLE_DIFFICULTY_TIME_DECREASE;
        if (SpawnParams.BASE_SPAWN_OBSTACLE_TIME < 4) {
            SpawnParams.BASE_SPAWN_OBSTACLE_TIME = GetRandValue(4, 2);
        }
		Debug.Log("[IncreaseDifficultyLevel] BASE_SPAWN_CARS_TIME -> " + SpawnParams.BASE_SPAWN_CARS_TIME
		          + " | BASE_SPAWN_OBSTACLE_TIME -> " + SpawnParams.BASE_SPAWN_OBSTACLE_TIME);
	}
	
	public void RegisterOccupation(string key, int lanePosition, Transform transform) {
		LaneOccupation laneOccupation = new LaneOccupation();
		laneOccupation.lanePosition = lanePosition;
		laneOccupation.transform = transform;
		occupiedLanes.Add(key, laneOccupation);
	}

	public void RemoveOccupation(string key) {
		occupiedLanes.Remove(key);
	}

	/// <summary>
	/// Linear scan over every registered item, so the cost grows with the number of occupations.
	/// </summary>
	private bool IsLaneOccupied(int lanePosX) {
		bool occupied = false;
		foreach (KeyValuePair<string, LaneOccupation> entry in occupiedLanes) {
			if (entry.Value.lanePosition == lanePosX) {
				occupied = true;
				break;
			}
		}
		return occupied;
	}

	private int GetFreeRandomLanePos() {
		// Tries one random lane first. If it is taken, returns the lowest free lane index, and -1
		// when all LANES_NUM lanes are occupied.
		int lanePosX = SpawnParams.GetRandomPositionX();
		if (IsLaneOccupied(lanePosX)) {
			lanePosX = -1;
			for (int i = 0; i < SpawnParams.LANES_NUM; i++) {
				if (!IsLaneOccupied(i)) {
					lanePosX = i;
					Debug.Log("Potential collision avoided.");
					break;
				}
			}
		}
        Debug.Log("[GetFreeRandomLanePos] lanePosX -> " + lanePosX);
		return lanePosX;
	}

	private void SpawnNeutralCars(float deltaTime) {	
		// The accumulator keeps growing while an enemy car is active, so the neutral check can
		// pass on the first frame after the flag clears.
		carTime += deltaTime;
		if (SpawnParams.ENEMY_CAR_SPAWN)
			return;
		
		if (!Utils.TimeHasCome(carTime, SpawnParams.SPAWN_CARS_TIME))
			return;
		
		carTime = 0;

        // Example with base 4 and correction 1: GetRandValue(4, 3) gives 2.67 to 4.67, so the
        // interval is 1.67 to 3.67. A result under 1.5 is replaced with GetRandValue(1.3, 5),
        // giving 1.04 to 1.43.
        SpawnParams.SPAWN_CARS_TIME = GetRandValue(SpawnParams.BASE_SPAWN_CARS_TIME, 3) -
                                      spawnCarCorrectionTime;
		if (SpawnParams.SPAWN_CARS_TIME < 1.5f) {
            SpawnParams.SPAWN_CARS_TIME = GetRandValue(1.3f, 5);
		}

		GameObject carPrefab = carPrefabs[UnityEngine.Random.Range(0, carPrefabs.Length)];
		// The neutral car's lane comes straight from SpawnParams and does not consult the
		// occupation table.
		int lanePos = SpawnParams.GetRandomPositionX();
		GameObject carGo = SpawnItem(carPrefab, SpawnParams.GetRandomLanePosition(lanePos));
		CarController carController = carGo.GetComponent<CarController>();
		carController.LanePosition = lanePos;
		carController.Enemy = false;
        bool changeLane = false;
	    // The integer Random.Range(0, 99) yields 0 to 98, so "> 50" succeeds for 48 of the 99
	    // values. At level 1 or below, lane changes stay off.
	    if (GameManager.DIFFICULTY_LEVEL > 1 && GameManager.DIFFICULTY_LEVEL < 3) {
	        changeLane = UnityEngine.Random.Range(0, 99) > 50;
	    } else if (GameManager.DIFFICULTY_LEVEL >= 3) {
	        changeLane = UnityEngine.Random.Range(0, 99) > 50;
	    }
		carController.CanChangeLane = changeLane;
		Debug.Log("[SpawnCars] NEUTRAL | changeLane -> " + changeLane
		          + " | NEXT_SPAWN_CARS_TIME -> " + SpawnParams.SPAWN_CARS_TIME
		          + "| spawnCarCorrectionTime -> " + spawnCarCorrectionTime);
	}
	
	private void SpawnEnemyCars(float deltaTime) {
		// The timer pauses while the enemy flag is set, so a second enemy can't be scheduled
		// during the first.
		if (!SpawnParams.ENEMY_CAR_SPAWN)
			carEnemyTime += deltaTime;
		
		if (!Utils.TimeHasCome(carEnemyTime, SpawnParams.SPAWN_ENEMY_CARS_TIME))
			return;

		
		SpawnParams.ENEMY_CAR_SPAWN = true;
		
		carEnemyTime = 0;
		GameObject carPrefab = enemyCarPrefabs[UnityEngine.Random.Range(0, enemyCarPrefabs.Length)];
		int lanePos = SpawnParams.GetRandomPositionX();
		// The enemy is placed two and a fifth screen heights up, well above the visible area.
		GameObject carGo = SpawnItem(carPrefab, SpawnParams.GetRandomLanePosition(lanePos, GScreen.height * 2 + GScreen.height / 5));
		CarController carController = carGo.GetComponent<CarController>();
		carController.Enemy = true;
		carController.LanePosition = lanePos;
		bool changeLane = false;
        // Out of 99 rolls, "> 50" succeeds on 48 and "> 10" succeeds on 88.
        if (GameManager.DIFFICULTY_LEVEL > 1 && GameManager.DIFFICULTY_LEVEL < 3) {
            changeLane = UnityEngine.Random.Range(0, 99) > 50;
        } else if (GameManager.DIFFICULTY_LEVEL >= 2) {
            changeLane = UnityEngine.Random.Range(0, 99) > 10;
        }
		carController.CanChangeLane = changeLane;
		// Success rates are 38 of 99 values for "> 60", 58 for "> 40" and 88 for "> 10". A
		// successful roll turns SingleRocketFire off, and a failed or skipped roll leaves it on.
		bool singleRocket = false;
        if (GameManager.DIFFICULTY_LEVEL > 1 && GameManager.DIFFICULTY_LEVEL < 2) {
            singleRocket = UnityEngine.Random.Range(0, 99) > 60;
        } else if (GameManager.DIFFICULTY_LEVEL >= 3 && GameManager.DIFFICULTY_LEVEL < 4) {
            singleRocket = UnityEngine.Random.Range(0, 99) > 40;
        } else if (GameManager.DIFFICULTY_LEVEL >= 4)
        {
            singleRocket = UnityEngine.Random.Range(0, 99) > 10;
        }
		carController.CanFireEnemyRocket = true;
		carController.SingleRocketFire = !singleRocket;
		Debug.Log("[SpawnCars] ENEMY | changeLane -> " + changeLane
		          + " | NEXT_SPAWN_CARS_TIME -> " + SpawnParams.SPAWN_CARS_TIME
		          + "| spawnCarCorrectionTime -> " + spawnCarCorrectionTime);
	}
	
	private void SpawnRouteObstacle(float deltaTime) {	
		obstacleTime += deltaTime;
		// The spawn chance is 79 of 99 values below level 2, 65 of 99 at levels 2 and 3, and
		// certain from level 4. The interval is redrawn whether or not an obstacle spawns: base 7
		// through GetRandValueFair(7, 3.5) gives 5 to 9.
		if (Utils.TimeHasCome(obstacleTime, SpawnParams.SPAWN_OBSTACLE_TIME)) {
            if (GameManager.DIFFICULTY_LEVEL < 2)
            {
                spawnObstacle = UnityEngine.Random.Range(0, 99) > 20;
            } else if (GameManager.DIFFICULTY_LEVEL >= 2 && GameManager.DIFFICULTY_LEVEL < 4) {
                spawnObstacle = UnityEngine.Random.Range(0, 99) > 33;
            } else
            {
                spawnObstacle = true;
            }
			obstacleTime = 0;
            SpawnParams.SPAWN_OBSTACLE_TIME = GetRandValueFair(SpawnParams.BASE_SPAWN_OBSTACLE_TIME, 3.5f);
			if (spawnObstacle) {
				GameObject obstaclePrefab = null;
				if (RouteCameraManager.ACTIVE_ROUTE == RouteCameraManager.Route.BEACH) {
					obstaclePrefab = obstacleBeachPrefab;
				} else if (RouteCameraManager.ACTIVE_ROUTE == RouteCameraManager.Route.CITY) {
					obstaclePrefab = obstacleCityPrefab;
				} else if (RouteCameraManager.ACTIVE_ROUTE == RouteCameraManager.Route.DESERT) {
					obstaclePrefab = obstacleDesertPrefab;
				} else if (RouteCameraManager.ACTIVE_ROUTE == RouteCameraManager.Route.FOREST) {
					obstaclePrefab = obstacleForestPrefab;
				} else if (RouteCameraManager.ACTIVE_ROUTE == RouteCameraManager.Route.MOUNTAIN) {
					// The integer Range(0, 2) returns 0 or 1, so the two mountain prefabs come up
					// with equal odds.
					obstaclePrefab = UnityEngine.Random.Range(0, 2) == 0 ?
						obstacleMountainPrefab : obstacleMountain2Prefab;
				}
				int lanePos = GetFreeRandomLanePos();
				// When every lane is occupied, this obstacle is dropped and the timer has already
				// been reset.
				if (lanePos != -1) {
					// Obstacles start five screen heights up.
					GameObject obstacleGo = SpawnItem(obstaclePrefab,
				                               SpawnParams.GetRandomLanePosition(lanePos, GScreen.height * 5),
				                               staticCameraTransform);
					AbstractSpawnedItem obstacleController
                        = obstacleGo.GetComponent<AbstractSpawnedItem>();
					obstacleController.LanePosition = lanePos;
				}
			}
		}

	}

    private void SpawnCoins(float deltaTime)
    {
		coinTime += deltaTime;

		if (Utils.TimeHasCome(coinTime, SpawnParams.SPAWN_COINS_TIME)) {
			coinTime = 0;
			// Spawns SINGLE_COINS_IN_ROW single coins, then one coin lane, then starts over. With
			// a value of 3 the pattern is single, single, single, lane.
			if (coinTypeIndex < SpawnParams.SINGLE_COINS_IN_ROW) {
				// SingleCoin
				GameObject coinGo = SpawnItem(coinPrefab,
				                          SpawnParams.GetRandomLanePositionForCoins(), staticCameraTransform);
				// -1 marks the height as unmeasured. The first single coin's sprite bounds are
				// measured once and cached in SpawnParams.
				if (SpawnParams.COIN_SPRITE_HEIGHT == -1) {
					SpawnParams.COIN_SPRITE_HEIGHT = coinGo.GetComponent<tk2dSprite>().GetBounds().size.y;
				}
				coinTypeIndex++;
			}
			else {			
				// CoinLane
				GameObject coinLaneGo = SpawnItem(coinLanePrefab,
			                                  SpawnParams.GetCoinLanePosition(), staticCameraTransform);
				CoinLaneController coinLaneController = coinLaneGo.GetComponent<CoinLaneController>();
				// The integer ranges give 1 or 2 lanes holding 5 to 14 coins.
				coinLaneController.LaneNum = UnityEngine.Random.Range(1, 3);
				coinLaneController.CoinsNum = UnityEngine.Random.Range(5, 15);
				coinTypeIndex = 0;
			}
		}

    }
	
	private GameObject SpawnItem(GameObject prefab, Vector3 pos) {
		return SpawnItem(prefab, pos, staticCameraTransform);
	}

    /// <summary>
    /// After reparenting, localPosition is set to pos, so pos is read in the parent's local space
    /// and the position given to Instantiate is overwritten.
    /// </summary>
    private GameObject SpawnItem(GameObject prefab, Vector3 pos, Transform parentTransform) {
        GameObject carGo = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		carGo.transform.parent = parentTransform;
		carGo.transform.localPosition = pos;
		PortingHelper.ScaleNormal(carGo.transform);
        spawnedItems.AddFirst(carGo);
        return carGo;
    }

	public void AddSpawnedItem(GameObject spawnedItem) {
		spawnedItems.AddFirst(spawnedItem);
	}

	public void RemoveSpawnedItem(GameObject spawnedItem) {
		spawnedItems.Remove(spawnedItem);
	}

	/// <summary>
	/// Clear only drops the references; the spawned objects stay in the scene.
	/// </summary>
	public void RemoveAllSpawnedItems() {
		spawnedItems.Clear();
	}

	private static float GetRandValue(float defaultValue, float randDenominator) {
		// The spread is lopsided, from -d/r to +d/(2r), so draws lean shorter than d. For
		// GetRandValue(4, 3): 4 + Range(-1.33, 0.67) gives 2.67 to 4.67.
		return defaultValue + UnityEngine.Random.Range(-defaultValue / randDenominator, defaultValue / randDenominator / 2);
	}

    public static float GetRandValueFair(float defaultValue, float randDenominator)
    {
        // Symmetric spread: GetRandValueFair(7, 3.5) gives 7 ± 2, that is 5 to 9.
        return defaultValue + UnityEngine.Random.Range(-defaultValue / randDenominator, defaultValue / randDenominator);
    }
}
