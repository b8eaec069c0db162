/*
 * Base for on-screen buttons with an optional counter label. Subclasses set numTextName or hasText
 * before calling base.Awake, which takes the first child sprite as the button and finds the label
 * under it by that name. Start then caches the GameManager, the hero controller and the collider
 * bounds, and IsPressed tests a point against those bounds at the button's own depth.
 */
using UnityEngine;
using System;

public abstract class AbstractBonusButton : MonoBehaviour {
	protected HeroController heroController;
	protected GameManager gameManager;
	
	protected tk2dTextMesh numText;
	protected GameObject button;
	protected string numTextName;
	protected bool hasText = true;
	
	private Bounds colliderBounds;
	private float buttonZ;
	
	public abstract void DoButtonAction ();
	public abstract void UpdateButton();
	
	public void Awake () {
		button = GetComponentInChildren<tk2dSprite>().gameObject;
		
		if(hasText) {
			numText = Utils.FindChild(button, numTextName).GetComponent<tk2dTextMesh>();
		}
		
		
		buttonZ = button.transform.position.z;
	}
	
	public void Start () {
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		heroController = gameManager.GetHeroController();
		// The bounds are captured once, so they reflect the button's position at Start.
		colliderBounds = button.GetComponent<BoxCollider>().bounds;
	}
	
	public void UpdateText (int num) {
		if(!hasText){
			return;
		}
		
		numText.text = "" + num;
		numText.Commit();
	}

	public bool IsPressed (float x, float y) {
		return colliderBounds.Contains(new Vector3(x, y, buttonZ) );
	}
}
