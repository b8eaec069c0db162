/*
 * Game-over menu that slides in, then counts up the run's coins and after them the distance, each
 * over about fifty Update calls. When counting ends it compares the distance with the stored best.
 * A new best is saved and earns a coin bonus, shown with a pop-up and flying coins. The static
 * AFTER_REVIVE flag, set when a revive offer is declined, makes the menu show the final totals at
 * once, and ADD_BONUS_AFTER_REVIVE adds a bonus granted earlier.
 */
using UnityEngine;

public class GameOverMenuController : AbstractGameMenuController {
	
	tk2dTextMesh coinsText;
	tk2dTextMesh distanceText;
	tk2dTextMesh bestDistanceText;
	
	GameObject bonusDistance;
	tk2dTextMesh bonusDistanceText;
	
	bool countCoins = true;
	bool startCounting;
	bool countDistance;
	
	float coins;
	float coinsToAppend;
	float deltaCoins = 1.0f;
	
	float distance;
	float distanceToAppend;
	float deltaDistance = 1.0f;
	
	public GameObject decoCoinPrefab;
	
	float bestDistance;
	
	Transform cameraTransform;
	
	public static bool AFTER_REVIVE = false;
	public static bool ADD_BONUS_AFTER_REVIVE = false;
	
	bool bonusGiven;
	int bonusValue = 50;
	
	void Awake () {
		
		coinsText = Utils.FindChild(gameObject, "coins_value").GetComponent<tk2dTextMesh>();
		distanceText = Utils.FindChild(gameObject, "distance_value").GetComponent<tk2dTextMesh>();
		bestDistanceText = Utils.FindChild(gameObject, "high_distance_value").GetComponent<tk2dTextMesh>();
		cameraTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).transform;
		
		bonusDistance = Utils.FindChild(gameObject, "distance_bonus");
		bonusDistanceText = Utils.FindChild(bonusDistance, "distance_bonus_value").GetComponent<tk2dTextMesh>();
		bonusDistance.SetActiveRecursively(false);
		
		base.Awake();
		
		// The revive button is removed when there are no medkits to spend.
		if(PersistManager.GetMedkits() == 0) {
			Destroy(GameObject.Find(Params.REVIVE_BUTTON_NAME));
		}
		
		// For example, distance 120 gives ceil(2.4) = 3 coins. Distance 0 gives 0, which is raised
		// to the minimum of 1 below.
		bonusValue = Mathf.CeilToInt(DistanceCounterManager.CURRENT_DISTANCE / 50.0f);
		
		if(bonusValue < 1) {
			bonusValue = 1;
		}
		
		// After a declined revive the counters still hold the run's totals, so they are shown
		// directly. Otherwise the labels start empty and fill while counting.
		if(AFTER_REVIVE) {
			coinsToAppend = GameObject.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>().CoinsNum;
			distanceToAppend = GameObject.Find(Params.DISTANCE_COUNTER_NAME).GetComponent<DistanceCounterManager>().Distance;
			SetTexts();
		} else {
			SetNullTexts();
		}
	}
	
	void SetNullTexts () {
		coinsText.text = "";
		coinsText.Commit();
		distanceText.text = "";
		distanceText.Commit();
		bestDistanceText.text = "";
		bestDistanceText.Commit();
	}
	
	void SetTexts () {
		if(ADD_BONUS_AFTER_REVIVE){
			coinsText.text = "" + (coinsToAppend + bonusValue);
		} else {
			coinsText.text = "" + coinsToAppend;
		}
		
		coinsText.Commit();
		distanceText.text = "" + distanceToAppend;
		distanceText.Commit();
		
		bestDistanceText.text = "" + PersistManager.GetBestDistance();
		bestDistanceText.Commit();
	}
	
	static float GOLD_COUNTING_TIME = 1.0f;
	static float DIST_COUNTING_TIME = 1.0f;
	
	static float FIXED_DELTA_TIME = 0.02f;
	
	void PrepareForCounting () {
		if(!AFTER_REVIVE){
			coinsToAppend = GameObject.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>().CoinsNum;
			distanceToAppend = GameObject.Find(Params.DISTANCE_COUNTER_NAME).GetComponent<DistanceCounterManager>().Distance;	
		}
		
		// One second divided by 0.02 gives 50 steps, and the per-step amount is rounded up: 230
		// coins count by 5 and finish in 46 Update calls. Steps follow the frame rate because
		// Update drives them.
		float goldTimes = GOLD_COUNTING_TIME / FIXED_DELTA_TIME;
		deltaCoins = Mathf.Ceil(coinsToAppend / goldTimes);
		
		float distTimes = DIST_COUNTING_TIME / FIXED_DELTA_TIME;
		deltaDistance = Mathf.Ceil(distanceToAppend / distTimes);
	}
	
	void Update () {
		
		if(!startCounting) {
			return;
		}
		
		// Setting coinsToAppend to -1 marks coin counting as done, and on the last step only the
		// leftover is added. With 0 coins the step is 0 and remain is 0, so distance counting
		// starts at once.
		if(countCoins && coinsToAppend >= 0) {
			float remain = coinsToAppend - deltaCoins;
			
			if(remain <= 0) {
				coins += deltaCoins + remain;
				coinsToAppend = -1;
			} else {
				coins += deltaCoins;
				coinsToAppend = remain;
			}
			
			coinsText.text = "" + coins;
			coinsText.Commit();
			
			if(coinsToAppend == -1){
				countDistance = true;
			}
		}
		else
		{
			countCoins = false;
		}
		
		// For example, 137 counts by ceil(137/50) = 3. After 45 steps 2 remain, and the final step
		// adds 3 + (2 - 3) = 2, giving 137. Reaching 0 calls ShowBestDistance once, because the
		// next frame fails the > 0 test.
		if(countDistance && distanceToAppend > 0) {
			float remain = distanceToAppend - deltaDistance;

			if(remain < 0) {
				distance += deltaDistance + remain;
				distanceToAppend = 0;
			} else {
				distance += deltaDistance;
				distanceToAppend = remain;
			}
			
			distanceText.text = "" + distance;
			distanceText.Commit();
			
			if(distanceToAppend == 0){
				ShowBestDistance();
			}
		} else {
			countDistance = false;
		}
	}
	
	void ShowBestDistance () {
		bestDistance = PersistManager.GetBestDistance();
		
		// The bonus is granted only on a new best, and the best is stored rounded to an integer.
		if(distance > bestDistance){
			bestDistance = distance;
			PersistManager.SetBestDistance(Mathf.RoundToInt(bestDistance));
			
			DoBonusFanfare();
		}
		
		bestDistanceText.text = "" + bestDistance;
		bestDistanceText.Commit();
	}
	
	void DoBonusFanfare () {
		
		bonusGiven = true;
		
		bonusDistance.SetActiveRecursively(true);
		bonusDistanceText.gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		
		bonusDistanceText.text = "" + bonusValue;
		bonusDistanceText.Commit();
		
		// The pop-up grows from zero scale. When it finishes, BonusValueAppeared on this menu
		// plays the sound and launches the coins.
		iTween.ScaleTo(bonusDistanceText.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "z", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "ignoretimescale", true, "oncompletetarget", gameObject, "onComplete", "BonusValueAppeared"));
	
		// The bonus goes straight into the persistent coin total, and the label adds it to the
		// counted coins.
		PersistManager.AddGlobalCoins(bonusValue);
		
		coinsText.text = "" + (coins + bonusValue);
		coinsText.Commit();
	}
	
	public void BonusValueAppeared () {
		MusicManager.GetInstance().PlaySound("buy", 1.0f);
		Fanfare();
	}
	
	void Fanfare () {
		Transform trans = bonusDistanceText.gameObject.transform;
		Vector3 pos = new Vector3(trans.position.x, trans.position.y, trans.position.z + 1);
		
		for (int j = 0; j < 1; ++j)
		{
			for (int i = 0; i < 20; ++i) {
				GameObject decoCoin = Instantiate(decoCoinPrefab, pos, Quaternion.identity) as GameObject;
				
				decoCoin.transform.parent = cameraTransform;
				
				// Random.Range with integers excludes the upper bound, so each coin flies to an
				// offset from -200 to 199 on each axis.
				float toX = trans.position.x + Random.Range(-200, 200);
				float toY = trans.position.y + Random.Range(-200, 200);
				
				iTween.MoveTo(decoCoin, iTween.Hash("x", toX, "y", toY, "time", 1.0f, "ignoretimescale", true));
			}			
		}
	}
	
	public void RestartGame () {
		gameManager.RestartGame();
	}
	
	public void GoToShop () {
		gameManager.GoToShop();
	}
	
	public void GoToMenu () {
		gameManager.GoToMenu();
	}
	
	/// <summary>
	/// Records that the bonus was granted, so a later game-over menu after a declined revive still
	/// shows it.
	/// </summary>
	public void Revive () {
		
		if(bonusGiven) {
			ADD_BONUS_AFTER_REVIVE = true;
		}
		
		DismissMenu();
		Instantiate(gameManager.revivePrefab);
	}
	
	public override void MenuDismissed () {
		Destroy(gameObject);
	}
	
	public override void MenuAppeared () {
		PrepareForCounting();
		if(!AFTER_REVIVE){
			startCounting = true;
		}
	}
}
