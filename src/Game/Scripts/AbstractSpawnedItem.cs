/*
 * Base behaviour for items that spawn on the road. Awake looks up SpawnManager and GameManager on
 * the game manager object. While gameplay runs, each frame scrolls static items down at the hero's
 * speed and removes items that leave the screen through an edge enabled for them. Removal goes
 * through DestroyItself, which takes the item out of the manager's list and, when uuid_ is set,
 * releases its lane occupation before destroying it. Subclasses call CreateExplosion, whose
 * completion callback is their ExplosionComplete, and ShowFlyingPoints, which adjusts the coin
 * counter and shows a floating score.
 */
using UnityEngine;

public abstract class AbstractSpawnedItem : MonoBehaviour {
	
	public int lanePosition_;
	public int LanePosition {
		get { return lanePosition_; }
		set { lanePosition_ = value; }
	}
	
	protected string uuid_;
	protected string Uuid {
		get { return uuid_; }
	}
	
	private bool staticItem_;
	public bool StaticItem {
		get { return staticItem_; }
		set { staticItem_ = value; }
	}
	
	private bool destroyOnBottom_;
	public bool DestroyOnBottom {
		get { return destroyOnBottom_; }
		set { destroyOnBottom_ = value; }
	}
	
	private bool destroyOnTop_;
	public bool DestroyOnTop {
		get { return destroyOnTop_; }
		set { destroyOnTop_ = value; }
	}

	protected int allowedGunHits_;
	public int AllowedGunHits {
		get { return allowedGunHits_; }
		set { allowedGunHits_ = value; }
	}

    protected SpawnManager spawnManager;
    protected GameManager gameManager;
	
	/// <summary>
	/// Runs before any Update, and every member that uses spawnManager or gameManager depends on
	/// this lookup. It needs an object named Params.GAME_MANAGER_NAME in the scene that carries
	/// both components.
	/// </summary>
	public void Awake() {
		GameObject gameManagerGO = GameObject.Find(Params.GAME_MANAGER_NAME);
		spawnManager = gameManagerGO.GetComponent<SpawnManager>();
		gameManager = gameManagerGO.GetComponent<GameManager>();
	}

	protected CoinCounterManager coinCounterManager;

	protected Transform mainTransform;
	
	public void Update(){
		if (GameManager.STATE != GameManager.GameState.GAME_PLAY)
			return;

		// Both edge checks can call DestroyItself in the same frame. Unity's Destroy takes effect
		// at the end of the frame, so the translation below still runs this frame.
		if (destroyOnBottom_) {
			if (IsOutOfBottom())
				DestroyItself();
		}

		if (destroyOnTop_) {
			if (IsOutOfTop())
				DestroyItself();
		}
		
		if (staticItem_) {
			// Moves along the item's own down axis by frame time × hero speed × multiplier, so
			// static items keep pace with the hero and move faster as the multiplier grows.
			transform.Translate(Vector3.down * Time.deltaTime * GameManager.CURRENT_HERO_SPEED * GameManager.SPEED_UP_MULTIPLIER, Space.Self);
		}
		
	}
	
	public bool IsOutOfBottom() {
		// The margin is a tenth of the screen height below zero: with a height of 960 the item
		// counts as gone once y drops under -96.
		return transform.position.y < -GScreen.height / 10;
	}

	public bool IsOutOfTop() {
		// This mirrors the bottom check: with a height of 960 the item counts as gone once y
		// passes 960 + 96 = 1056.
		return transform.position.y > GScreen.height + GScreen.height / 10;
	}

	public abstract void ExplosionComplete();

    public GameObject explosionPrefab;
    public GameObject smallExplosionPrefab;
    public GameObject plusFlyingPointsPrefab;
    public GameObject minusFlyingPointsPrefab;

	
	protected void CreateExplosion(float explosionSpeed, bool withDelegate) {
		CreateExplosion(explosionSpeed, withDelegate, true);
	}
	
	protected void CreateExplosion(float explosionSpeed, bool withDelegate, bool deactivate) {
		if (explosionPrefab == null) {
			Debug.Log("Expolosion prefab is null.");
			return;
		}
		// Keeps the item's x and y and sets the explosion 10 units lower on z.
		Vector3 pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 10);
		GameObject explosionGO = Instantiate(explosionPrefab, pos, Quaternion.identity) as GameObject;
		// Parenting makes the explosion move with the item, including the scrolling of static
		// items.
		explosionGO.transform.parent = gameObject.transform;
		ExplosionController expController = explosionGO.GetComponent<ExplosionController>();
		expController.ExplosionSpeed = explosionSpeed;
		PortingHelper.ScaleNormal(explosionGO.transform);
  		// With withDelegate set, the explosion calls ExplosionComplete when it finishes, and the
  		// item is deactivated meanwhile unless deactivate is false. Without withDelegate, no
  		// callback is registered.
  		if (withDelegate) {
  			expController.explosionCompleteDelegate = ExplosionComplete;
  			if (deactivate)
				gameObject.active = !deactivate;
		}
	}

	// Call from within itself
	public void DestroyItself() {
        // Unregistering comes before Destroy so the manager's list and occupation table stop
        // referring to this object.
        spawnManager.RemoveSpawnedItem(gameObject);
		if (uuid_ != null)
			spawnManager.RemoveOccupation(uuid_);
        Destroy(gameObject);
	}

	// Call from outside.
	public void DestroySpawnedItem(GameObject objectToDestroy) {
		// Targets that have this component are routed through their own DestroyItself so their
		// bookkeeping runs. Any other object is simply destroyed.
		AbstractSpawnedItem spawnedObject = objectToDestroy.GetComponent<AbstractSpawnedItem>();
        if (spawnedObject != null)
            spawnedObject.DestroyItself();
		else
			Destroy(objectToDestroy);
	}

	protected void ShowFlyingPoints(bool plus, int points) {
		GameObject newObject;
        Vector3 pos;
        // An item below the bottom edge or in the top tenth of the screen shows its points at
        // screen centre instead. With a height of 960, that covers y above 864.
        if (IsOutOfBottom() || transform.position.y > GScreen.height - GScreen.height / 10)
        {
            pos = new Vector3(GScreen.width / 2, GScreen.height / 2, SpawnParams.Z_HUD_VALUE);
        }
        else
        {
            pos = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y,
				SpawnParams.Z_HUD_VALUE);
        }

        if (plus) {
            newObject = Instantiate(plusFlyingPointsPrefab) as GameObject;
            FlyingPointsController flyingController = newObject.GetComponent<FlyingPointsController>();
            flyingController.Plus = plus;
            flyingController.Coins = points;
            coinCounterManager.CoinsNum += points;
        }
        else {
            newObject = Instantiate(minusFlyingPointsPrefab) as GameObject;
            FlyingPointsController flyingController = newObject.GetComponent<FlyingPointsController>();
            flyingController.Plus = plus;
            flyingController.Coins = points;
            coinCounterManager.CoinsNum -= points;
            // A penalty never takes the coin total below zero: 3 coins minus 5 points leaves 0.
            if (coinCounterManager.CoinsNum < 0)
                coinCounterManager.CoinsNum = 0;
        }
		// The object is parented first, so the position assigned next is read in mainTransform's
		// local space.
		newObject.transform.parent = mainTransform;
		newObject.transform.localPosition = pos;
		PortingHelper.ScaleNormal(newObject.transform);
	}

}
