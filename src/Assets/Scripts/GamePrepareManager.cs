/*
 * Runs the start countdown 3, 2, 1, GO on a child text mesh, then tells the GameManager that
 * preparation has ended and destroys itself. Each value grows from zero scale to 1.5 (GO only to
 * 1.0) after a 0.1 s delay over 0.3 s. The tween's completion calls PumpedUp, which picks the next
 * text, beeps and, 0.25 s later, pumps again through the coroutine.
 */
using UnityEngine;
using System.Collections;

public class GamePrepareManager : MonoBehaviour {
	GameObject prepare;
	tk2dTextMesh prepareText;
	
	int prepareValue = 3;
	float pumpedScale;
	
	float pumpDelay;
	float pumpDelay2;
	float pumpTime;
	
	GameManager gameManager;
	
	void Awake () {
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		
		pumpedScale = 1.5f;
		pumpTime = 0.3f;
		pumpDelay = 0.1f;
		pumpDelay2 = 0.25f;
		
		prepareText = GetComponentInChildren<tk2dTextMesh>();
		prepare = prepareText.gameObject;
		prepare.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		prepareText.text = "" + prepareValue;
		prepareText.Commit();
	}
	
	void Start () {
		PumpUp();
	}
	
	void PumpUp () {
		iTween.ScaleTo(prepare, iTween.Hash("x", pumpedScale, "y", pumpedScale, "z", pumpedScale, "delay", pumpDelay, "time", pumpTime, "easetype", iTween.EaseType.easeOutBack, "oncompletetarget", gameObject, "onComplete", "PumpedUp"));
	}
	
	void PumpedUp () {
		prepareValue --;
		
		string textValue = "";
		
		// Trace: 3, 2, 1, then 0 shows GO. The pump after GO drops the value to -1, which plays
		// the second beep and ends the state.
		if(prepareValue >= 0) {
			if(prepareValue == 0) {
				pumpedScale = 1.0f;
				textValue = "GO";
			} else {
				textValue = "" + prepareValue;
			}
			
			
			
			MusicManager.GetInstance().PlaySound("countdown_beep", 1.0f);
			StartCoroutine(DelayPumpUp(pumpDelay2, textValue));
		} else {
			MusicManager.GetInstance().PlaySound("countdown_beep2", 1.0f);
			
			PrepareStateEnded();
		}
	}
	
	IEnumerator DelayPumpUp (float delay, string txt) {
		yield return new WaitForSeconds(delay);
		
		prepare.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		prepareText.text = txt;
		prepareText.Commit();
			
		PumpUp();
	}
	
	void PrepareStateEnded () {
		gameManager.PrepareStateEnded();
		Destroy(gameObject);
	}
}
