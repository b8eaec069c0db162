/*
 * Static pickup removed at the screen bottom. A rocket strips its collider, destroys the rocket
 * and triggers an explosion, after which ExplosionComplete removes the item. The flags are set
 * before base.Awake runs.
 */
using UnityEngine;

public class NitroBonusController : AbstractSpawnedItem {
	
	// Use this for initialization
	private new void Awake () 
	{
		DestroyOnBottom = true;
		StaticItem = true;
		
		base.Awake();
	}
	
	// Update is called once per frame
	private new void Update () 
	{
		base.Update();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "rocket")
		{
			Destroy(GetComponent<BoxCollider>());
			Destroy(other.gameObject);
			
			CreateExplosion(GameManager.CURRENT_HERO_SPEED/Time.deltaTime, true);
		}
	}
	
	override public void ExplosionComplete() 
	{
		DestroyItself();
	}
}
