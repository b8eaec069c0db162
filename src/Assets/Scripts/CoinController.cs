using UnityEngine;

public class CoinController : AbstractSpawnedItem {

	/// <summary>
	/// Coins stay fixed to the road and are removed at the bottom.
	/// </summary>
	void Awake() {
		DestroyOnBottom = true;
		StaticItem = true;
		base.Awake();
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
	}
	
	public override void ExplosionComplete() {
	}
}
