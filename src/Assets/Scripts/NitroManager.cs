/*
 * Tracks a nitro level from 0 to 100 and shows it by clipping a child sprite's height to
 * level/100. While nitro is in use, a coroutine removes one unit every 0.2 s, so a full tank lasts
 * about 20 seconds. StopNitroUsage ends the loop at its next check, and FillUpNitro restores 100.
 */
using UnityEngine;
using System.Collections;

public class NitroManager : MonoBehaviour {
			
	tk2dClippedSprite nitroValue;
	
	float nitroLevel_;
	public float NitroLevel {
		get { return nitroLevel_; }
		set { nitroLevel_ = value; }
	}
	
	bool nitroInUse;
	HeroController heroController;
	GameManager gameManager;
	
	void Awake () {
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		
		NitroLevel = 100;
		nitroValue = GetComponentInChildren<tk2dClippedSprite>();
	}
	
	void Start () {
		
	}
	
	
	
	void Update () {
		
	}
	
	public void StartNitroUsage () {
		if(NitroLevel == 0){
			return;
		}
		
		nitroInUse = true;
		// Stops a loop left over from an earlier start, so two loops never drain at once.
		StopAllCoroutines();
		StartCoroutine(DecreaseNitroLevel());
	}
	
	public void StopNitroUsage () {
		nitroInUse = false;
	}
	
	IEnumerator DecreaseNitroLevel () {
		while(NitroLevel > 0 &&  nitroInUse) {
			NitroLevel --;
			
			ClipNitroValue();
			
			yield return new WaitForSeconds(0.2f);
		}
		
		if(nitroInUse){
			NitroLevel = 0;
		}
	}
	
	void ClipNitroValue () {
		nitroValue.ClipRect = new Rect(nitroValue.ClipRect.x, nitroValue.ClipRect.y, nitroValue.ClipRect.width, NitroLevel / 100.0f);
	}
	
	public void FillUpNitro () {
		NitroLevel = 100;
		
		ClipNitroValue();
	}
}
