/*
 * Lays out a block of coins as children of this object. Awake fixes the layout at three lanes of
 * six coins. Start creates a column for each chosen lane, and each column runs downward from the
 * block's origin. The coin height used for spacing is measured once from a throwaway coin and
 * cached in SpawnParams.COIN_SPRITE_HEIGHT, so it is known before Start places any coin.
 */
using System;
using UnityEngine;

public class CoinLaneController : AbstractSpawnedItem {
	
	private int laneNum_ = 1;
	private int coinsNum_;
	public GameObject rawCoinPrefab;
	private bool sawPattern_;
	
	public int LaneNum {
		get {return laneNum_;}
		set {laneNum_ = value;}
	}
	
	public int CoinsNum {
		get {return coinsNum_;}
		set {coinsNum_ = value;}
	}

	public bool SawPattern {
		get {return sawPattern_;}
		set {sawPattern_ = value;}
	}
	
	void Awake() {
		StaticItem = true;
		DestroyOnBottom = true;
		DestroyOnTop = false;
		
		SetupCoinSize();
		LaneNum = 3;
		CoinsNum = 6;
		base.Awake();
	}
	
	void Start() {
		CreateCoinLanes();
	}
	
	private void CreateCoinLanes() {
		// One lane is chosen at random from 0 to 2.
		if(LaneNum == 1) {
			int lanePosition = UnityEngine.Random.Range(0, 3);
			CreateCoinLane(lanePosition);
		} else if(LaneNum == 2) {
			// generate lanePositions available: 0 or 1 / 0 or 2 / 1 or 2
			int lanePosition1 = UnityEngine.Random.Range(0, 3);
			// Each branch below picks a second lane different from the first.
			int lanePosition2 = 0;
			if(lanePosition1 == 0) {
				// adjacent center and right
				lanePosition2 = UnityEngine.Random.Range(1, 3);
			} else if(lanePosition1 == 1) {
				// adjacent left and right
				lanePosition2 = (UnityEngine.Random.Range(0, 2) > 0) ? 0 : 2;
			} else if(lanePosition1 == 2) {
				// adjacent left and center
				lanePosition2 = UnityEngine.Random.Range(0, 2);
			}
			Debug.Log("[LaneNum=2] lanePos1 -> " + lanePosition1 + " | lanePos2 -> " + lanePosition2);
			CreateCoinLane(lanePosition1);
			CreateCoinLane(lanePosition2);
		} else if(LaneNum == 3) {
			CreateCoinLane(0);
			CreateCoinLane(1);
			CreateCoinLane(2);
		}
	}
	
	private void CreateCoinLane(int lanePosition) {
		float laneXPos = SpawnParams.GetLanePosX(lanePosition);
		Transform mainTransform = gameObject.transform;
		for(int i=0; i<coinsNum_; i++) {
			// Coins are spaced 1.5 coin heights apart going down, so coin 3 sits at -4.5 coin
			// heights.
			float coinYPos = -i*1.5f*SpawnParams.COIN_SPRITE_HEIGHT;
			Vector3 coinPos = new Vector3(laneXPos, coinYPos, SpawnParams.Z_COIN_VALUE);
			GameObject cloneCoin = Instantiate(rawCoinPrefab, coinPos, Quaternion.identity) as GameObject;
			cloneCoin.transform.parent = mainTransform;
			cloneCoin.transform.localPosition = coinPos;
			PortingHelper.ScaleNormal(cloneCoin.transform);
		}
	}
	
	public override void ExplosionComplete() {
	}
	
	private void SetupCoinSize() {
		// -1 marks the height as not yet measured, so only the first coin lane pays for the probe
		// coin.
		if(SpawnParams.COIN_SPRITE_HEIGHT == -1) {
			GameObject cloneCoin = Instantiate(rawCoinPrefab, gameObject.transform.localPosition, Quaternion.identity) as GameObject;
			SpawnParams.COIN_SPRITE_HEIGHT = cloneCoin.GetComponent<tk2dSprite>().GetBounds().size.y;
			Destroy(cloneCoin);
		}
	}
}
