/*
 * Base class that fades a sprite from opaque to transparent once using HOTween. It then calls the
 * subclass's FadeOutCompleted and, by default, destroys the object. Autostart begins the fade in
 * Start; otherwise StartFading begins it, and StopFading kills it and restores full opacity.
 */
using UnityEngine;
using Holoville.HOTween;

public abstract class FadeOutController : MonoBehaviour {
	
	protected bool autostart = true;
	
	protected bool destroyAfterOneTurn = true;
	
	protected float fadeOutTime = 1f;
	
	protected bool fadeOutRandomDelay = false;
	protected float fadeOutRandomDelayMin;
	protected float fadeOutRandomDelayMax;
	protected float fadeOutDelay = 0;
	
	protected Color transparentColor = new Color(1f,1f,1f,0f);
	protected Color normalColor = new Color(1f,1f,1f,1f);
	
	public bool isTweening = false;
	
	private Tweener tweener;
	
	private tk2dSprite sprite;
	
	public abstract void FadeOutCompleted();
	
	protected void Awake() {
		sprite = GetComponent<tk2dSprite>();
		isTweening = false;
	}
	
	protected void Start() {
		if(autostart) {
			sprite.color = normalColor;
			FadeOut();
		}
	}
	
	public void StartFading() {
		if(autostart) {
			return;
		}
		if(!isTweening) {
			isTweening = true;
			FadeOut();
		}
	}
	
	public void StopFading() {
		if(tweener != null) {
			HOTween.Kill(tweener);
		}
		sprite.color = normalColor;
		isTweening = false;
	}
	
	public void FadeOut()
	{
		TweenParms tp = new TweenParms();
		tp.Prop("color", transparentColor);
		tp.Ease(EaseType.Linear);
		if(fadeOutRandomDelay) {
			tp.Delay(UnityEngine.Random.Range(fadeOutRandomDelayMin, fadeOutRandomDelayMax));
		} else if(fadeOutDelay > 0) {
			tp.Delay(fadeOutDelay);
		}
		tp.OnComplete(FadeOutDone);
		tweener = HOTween.To(sprite, fadeOutTime, tp);
	}
	
	public void FadeOutDone()
	{
		FadeOutCompleted();
		// The subclass callback runs first; with destroyAfterOneTurn false the object stays alive
		// but transparent.
		if(destroyAfterOneTurn) {
			Destroy(gameObject);
		}
	}
}
