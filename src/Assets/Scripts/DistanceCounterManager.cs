/*
 * Adds up travelled distance from the hero's speed during play, shows it rounded up, and publishes
 * it in the static CURRENT_DISTANCE. Each time the distance reaches the next multiple of the
 * difficulty threshold, it switches the route camera to the next route and raises the difficulty.
 */
using UnityEngine;

public class DistanceCounterManager : MonoBehaviour {
	public static int CURRENT_DISTANCE = 0;
	
	int distance_;
	float exactDistance_;
	int nextThresholdValue;
	RouteCameraManager routeCameraManager;
	GameManager gameManager;
	
	public int Distance {
		get { return distance_; }
	}
	
	tk2dTextMesh distanceText;
	
	void Awake () {
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		
		distanceText = GetComponentInChildren<tk2dTextMesh>(); 
		routeCameraManager = GameObject.Find(Params.ROUTE_CAMERA_NAME).GetComponent<RouteCameraManager>();
		
		distance_ = 0;
		CURRENT_DISTANCE = 0;
		distanceText.text = "" + distance_;
		distanceText.Commit();
		nextThresholdValue = GameManager.NEXT_DIFFICULTY_LEVEL_ROUTE_THRESHOLD;
	}
	
	void FixedUpdate () {	
		if(GameManager.STATE != GameManager.GameState.GAME_PLAY) {
			return;
		}
		
		// For example, speed 60 with multiplier 1 adds 0.05 per step. The first step already shows
		// 1 because the value is rounded up.
		exactDistance_ += GameManager.CURRENT_HERO_SPEED * GameManager.SPEED_UP_MULTIPLIER / 1200.0f;
		distance_ = Mathf.CeilToInt(exactDistance_);
		distanceText.text = "" + distance_;
		distanceText.Commit();
		
		CURRENT_DISTANCE = distance_;
		
		if(distance_ >= nextThresholdValue) {
			routeCameraManager.SetNextRoute();
			nextThresholdValue += GameManager.NEXT_DIFFICULTY_LEVEL_ROUTE_THRESHOLD;
			gameManager.IncreaseDifficultyLevel();
		}
	}
}
