/*
 * Holds shared spawn tuning and screen geometry as statics: the x positions of three lanes, spawn
 * intervals, and z depths for each layer. SetupParams must run once GScreen knows its size. Before
 * that, the lane x values and LANE_DIFF are zero. The lane helpers turn a lane index of 0 to 2
 * into a position. Random lanes come from Random.Range over LANES_NUM. The default spawn height is
 * twice the screen height, and coins spawn at three times the screen height.
 */
using UnityEngine;

public class SpawnParams
{
	
	/// <summary>
	/// Left, centre and right lane centres in screen units, filled by SetupParams.
	/// </summary>
	static float LEFT_LANE_X;
	static float CENTER_LANE_X;
	static float RIGHT_LANE_X;
	public static float LANE_DIFF;
		
	public static int LANES_NUM = 3;
	
	public static float COIN_SPRITE_HEIGHT = -1;

	public static bool ENEMY_CAR_SPAWN;

	public static float START_SPAWN_CAR_DISTANCE = 1f;
	public static int NEUTRAL_CARS_IN_ROW = 3;

	public static float SPAWN_CAR_DIFFICULTY_TIME_DECREASE = 0.3f;
	public static float BASE_SPAWN_CARS_TIME = 4.5f;
	public static float SPAWN_CARS_TIME = 4.5f;
	public static float BASE_SPAWN_ENEMY_CARS_TIME = 10f;
	public static float SPAWN_ENEMY_CARS_TIME = 10f;
	
	public static int SINGLE_COINS_IN_ROW = 2;
	public static float SPAWN_COINS_TIME = 3f;
	
	public static float BASE_SPAWN_OBSTACLE_TIME = 10f;
	public static float SPAWN_OBSTACLE_TIME = 10f;
	public static float SPAWN_OBSTACLE_DIFFICULTY_TIME_DECREASE = 0.1f;
	
	public static float Z_ROUTE_VALUE = 200f;	
	
	public static float Z_CARS_VALUE = 100f;
	/// <summary>
	/// Coins sit 0.025 further along z than cars, so they get a separate depth from cars in the
	/// same lane.
	/// </summary>
	public static float Z_COIN_VALUE = Z_CARS_VALUE + 0.025f;
	public static float Z_FADER_VALUE = 40f;
	public static float Z_INGAME_MENU_VALUE = 20f;
	public static float Z_HUD_VALUE = 20f;
	public static float Z_TUTORIAL_VALUE = 45f;
	public static float Z_BG_MENU_VALUE = 100f;
	public static float Z_FD_MENU_VALUE = 50f;
	
	public static float GetLanePosX(int lanePositionIndex){
		if (lanePositionIndex == 0){
			return LEFT_LANE_X;
		} else if (lanePositionIndex == 1){
			return CENTER_LANE_X;
		} else if (lanePositionIndex == 2){
			return RIGHT_LANE_X;
		}
		// An index other than 0, 1 or 2 falls back to the centre lane.
		return CENTER_LANE_X;
	}
	
	public static void SetupParams(){
		// The left lane sits a sixth of a quarter width right of the quarter line. For a width of
		// 480: left is 120 + 20 = 140, centre is 240, right is 360, and LANE_DIFF is 240 - 140 =
		// 100. The right lane is therefore 120 from the centre, not LANE_DIFF.
		LEFT_LANE_X = GScreen.width / 4 + GScreen.width / 4 / 6;
		CENTER_LANE_X = GScreen.width / 2;
		RIGHT_LANE_X = GScreen.width * 3 / 4;	
		LANE_DIFF = CENTER_LANE_X - LEFT_LANE_X;
	}
	
	public static int GetRandomPositionX(){
		// The upper bound of the integer Random.Range is exclusive, so with three lanes this
		// returns 0, 1 or 2.
		return Random.Range(0,LANES_NUM);
	}
	
	public static Vector3 GetRandomLanePosition(){
		return GetRandomLanePosition(GScreen.height * 2, Z_CARS_VALUE);
	}

	public static Vector3 GetRandomLanePositionForCoins(){
		return GetRandomLanePosition(GScreen.height * 2, Z_COIN_VALUE);
	}
	
	public static Vector3 GetRandomLanePosition(float yPos){
		return GetRandomLanePosition(yPos, Z_CARS_VALUE);
	}
	
	public static Vector3 GetRandomLanePosition(float yPos, float zPos){
		return GetRandomLanePosition(GetRandomPositionX(), yPos, zPos);
	}
	
	public static Vector3 GetRandomLanePosition(int posIndex){
		return GetRandomLanePosition(posIndex, GScreen.height * 2, Z_CARS_VALUE);
	}
	
	public static Vector3 GetRandomLanePosition(int posIndex, float yPos){
		return GetRandomLanePosition(posIndex, yPos, Z_CARS_VALUE);
	}
	
	public static Vector3 GetRandomLanePosition(int posIndex, float yPos, float zPos){
		float xPos = 0;
		// Unlike GetLanePosX, an unknown index leaves x at 0 rather than using the centre lane.
		if (posIndex == 0){
			xPos = LEFT_LANE_X;
		} else if (posIndex == 1){
			xPos = CENTER_LANE_X;
		} else if (posIndex == 2){
			xPos = RIGHT_LANE_X;
		}
		return new Vector3(xPos, yPos, zPos);
	}
	
	public static Vector3 GetCoinLanePosition(){
		return new Vector3(0, GScreen.height * 3, 0);
	}
	
	public static Vector3 GetRandomCoinPosition(float routeY){
		// Picks a lane the same way as GetRandomPositionX and places the coin three screen heights
		// up at coin depth.
		int posIndex = Random.Range(0,LANES_NUM);
		
		float xPos = 0;
		if (posIndex == 0){
			xPos = LEFT_LANE_X;
		} else if (posIndex == 1){
			xPos = CENTER_LANE_X;
		} else if (posIndex == 2){
			xPos = RIGHT_LANE_X;
		}
		return new Vector3(xPos, GScreen.height * 3, Z_COIN_VALUE);
	}
	
}
