/*
 * Once a like has been recorded, moves the child named fb_button to z 10 on Awake and on each
 * RefreshButtons call, keeping its x and y.
 */
using UnityEngine;

public class FreeCoinsController : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		RefreshButtons();
	}
	
	public void RefreshButtons(){
		if (PersistManager.IsLikeGiven()){
			GameObject fbButton = Utils.FindChild(gameObject, "fb_button");
			Vector3 oldPos = fbButton.transform.localPosition;
			fbButton.transform.localPosition = new Vector3(oldPos.x, oldPos.y, 10f);
		}		
	}
}
