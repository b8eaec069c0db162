/*
 * Holds the run's coin count, which is set from outside through CoinsNum, and redraws it on the
 * child text mesh every physics step, so a change shows within one step.
 */
using UnityEngine;

public class CoinCounterManager : MonoBehaviour {
	int coinsNum_;
	
	tk2dTextMesh coinCounterText;
	
	public int CoinsNum{
		get { return coinsNum_; }
		set { coinsNum_ = value; }
	}
	
	void Awake () {
		coinsNum_ = 0;
		
		coinCounterText = GetComponentInChildren<tk2dTextMesh>();
	}
	
	void Start () {
	}
	
	void FixedUpdate () {
		UpdateCoins();
	}
	
	void UpdateCoins () {
		coinCounterText.text = "" + coinsNum_;
		coinCounterText.Commit();
	}
}
