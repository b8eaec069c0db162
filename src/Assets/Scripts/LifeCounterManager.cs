/*
 * Shows up to three lives by tinting the child sprites named life1, life2 and life3.
 */
using UnityEngine;

public class LifeCounterManager : MonoBehaviour {
	
	tk2dSprite life1;
	tk2dSprite life2;
	tk2dSprite life3;
	
	int lives_;

	public int Lives{
		get { return lives_; }
		set { lives_ = value; }
	}
	
	void Awake () {
		Lives = 0;
		
		tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();
		
		foreach(tk2dSprite s in sprites){
			if(s.gameObject.name == "life1"){
				life1 = s;
			} else if(s.gameObject.name == "life2"){
				life2 = s;
			} else if(s.gameObject.name == "life3"){
				life3 = s;
			}
		}
	}
	
	void Start () {
		UpdateColors();
	}
	
	void Update () {
	}
	
	public void UpdateColors () {
		// Lives from 1 to 3 paint that many sprites red, starting from life1. Other values,
		// including the initial 0, change nothing, and no sprite is set back to another color
		// here.
		if(Lives == 1){
			life1.color = Color.red;
		} else if(Lives == 2){
			life1.color = Color.red;
			life2.color = Color.red;
		} else if(Lives == 3){
			life1.color = Color.red;
			life2.color = Color.red;
			life3.color = Color.red;
		}
	}
}
