/*
 * A static lane obstacle. Awake spawns a warning marker near the screen top, and Update removes it
 * once the obstacle scrolls down to height + height/15. A rocket destroys the obstacle at once,
 * while bullets need two hits. Destruction shows +5 points and an explosion, and ExplosionComplete
 * removes the obstacle and any remaining warning.
 */
using UnityEngine;

public class ObstacleController : AbstractSpawnedItem {
	
	public GameObject warningPrefab;
	
	private GameObject warning;
	private bool warningAlive;
	public DestroyWarningDelegate destroyWarningDelegate;
	
	// Use this for initialization
	private new void Awake () {
		base.Awake();
		
		mainTransform = GameObject.Find(Params.MAIN_CAMERA_NAME).transform;
		coinCounterManager = GameObject.Find(Params.COIN_COUNTER_NAME).GetComponent<CoinCounterManager>();
		
		DestroyOnBottom = true;
		StaticItem = true;
		
		CreateWarning();
	}
	
	private new void Start () {
		Debug.Log("[OBSTACLE] LanePosition -> "+LanePosition);
		// Each obstacle takes 2 bullet hits.
		AllowedGunHits = 2;
	}
	
	// Update is called once per frame
	private new void Update () {
		base.Update();
		
		if(warningAlive)
		{
			if(transform.localPosition.y <= GScreen.height + GScreen.height/15.0f)
			{
				if(destroyWarningDelegate != null)
				{
					destroyWarningDelegate();	
					// Clearing warningAlive makes sure the delegate is called only once.
					warningAlive = false;
				}
			}	
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "rocket")
		{
			// The collider is removed first, so no further triggers arrive while the explosion
			// plays.
			Destroy(GetComponent<BoxCollider>());
			Destroy(other.gameObject);
			
			ShowFlyingPoints(true, 5);
			CreateExplosion(GameManager.CURRENT_HERO_SPEED, true);
			
			MusicManager.GetInstance().PlaySound("explosion");
		}
		else if(other.gameObject.tag == "bullet")
		{
			// The first bullet leaves 1 and shows a small explosion at the bullet's spot, just in
			// front of the cars' depth. The second bullet reaches 0 and destroys the obstacle.
			--AllowedGunHits;
			
			if(AllowedGunHits == 0)
			{
				Destroy(GetComponent<BoxCollider>());
				ShowFlyingPoints(true, 5);
				CreateExplosion(GameManager.CURRENT_HERO_SPEED, true);
				
				MusicManager.GetInstance().PlaySound("explosion");
			}
			else
			{
				Vector3 initialPosition = other.gameObject.transform.localPosition;
				Vector3 newPosition = new Vector3(initialPosition.x, initialPosition.y, SpawnParams.Z_CARS_VALUE-2);
				Instantiate(smallExplosionPrefab, 
								newPosition, 
								Quaternion.identity);
			}
			
			Destroy(other.gameObject);
		}
	}
	
	override public void ExplosionComplete()
	{
		DestroyItself();
		
		if(warning != null)
		{
			Destroy(warning);	
			warningAlive = false;
		}
	}
	
	private void CreateWarning()
	{
		warning = Instantiate(warningPrefab) as GameObject;
		warning.transform.parent = mainTransform;
		// The warning shares the obstacle's x, sits a tenth of the height below the top, and uses
		// HUD depth.
		warning.transform.localPosition = new Vector3(transform.localPosition.x, 
														GScreen.height - GScreen.height/10.0f, 
														SpawnParams.Z_HUD_VALUE);
		PortingHelper.ScaleNormal(warning.transform);
		
		ObstacleWarningController warningController = warning.GetComponent<ObstacleWarningController>();
		// Keeping only the warning's DestroyWarning lets Update remove the marker without holding
		// its controller.
		destroyWarningDelegate = new DestroyWarningDelegate(warningController.DestroyWarning);
		
		warningAlive = true;
	}
	
	public delegate void DestroyWarningDelegate();
}
