/*
 * Base class that makes a sprite fade in and out in a loop using HOTween. FadeIn tweens to opaque,
 * and its completion starts FadeOut; FadeOut's completion starts FadeIn again unless
 * destroyAfterOneTurn is set. With autostart the loop begins transparent in Start; otherwise
 * StartFading starts it once. StopFading kills the current tween and leaves the sprite opaque.
 */
using UnityEngine;
using Holoville.HOTween;

public abstract class FadeInOutController : MonoBehaviour {
	
	protected bool autostart = true;
	
	protected bool useInitialRandomDelay = true;
	
	protected float fadeInTime = 1f;
	protected float fadeOutTime = 1f;
	
	protected bool destroyAfterOneTurn = false;
	
	protected bool fadeInRandomDelay = false;
	protected float fadeInRandomDelayMin;
	protected float fadeInRandomDelayMax;
	protected float fadeInDelay = 0;
	
	protected bool fadeOutRandomDelay = false;
	protected float fadeOutRandomDelayMin;
	protected float fadeOutRandomDelayMax;
	protected float fadeOutDelay = 0;
	
	protected Color transparentColor = new Color(1f,1f,1f,0f);
	protected Color normalColor = new Color(1f,1f,1f,1f);
	
	public bool isTweening = false;
	
	private Tweener tweener;
	
	private tk2dSprite sprite;
	
	protected void Awake() {
		sprite = GetComponent<tk2dSprite>();
		isTweening = false;
	}
	
	protected void Start() {
		if(autostart) {
			sprite.color = transparentColor;
			FadeIn(useInitialRandomDelay);
		}
	}
	
	public void StartFading() {
		if(autostart) {
			// Autostarted instances ignore this, because their loop is already running.
			return;
		}
		if(!isTweening) {
			isTweening = true;
			FadeIn(useInitialRandomDelay);
		}
	}
	
	public void StopFading() {
		if(tweener != null) {
			HOTween.Kill(tweener);
		}
		sprite.color = normalColor;
		isTweening = false;
	}
	
	public void FadeIn(bool initialRandomDelay)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("color", normalColor);
		tp.Ease(EaseType.Linear);
		// Delay priority: the random 0.5 to 3 second opening delay, then the configured random
		// range, then the fixed delay; later loop passes send false.
		if(initialRandomDelay) {
			tp.Delay(UnityEngine.Random.Range(0.5f, 3.0f));
		} else if(fadeInRandomDelay) {
			tp.Delay(UnityEngine.Random.Range(fadeInRandomDelayMin, fadeInRandomDelayMax));
		} else if(fadeInDelay > 0) {
			tp.Delay(fadeInDelay);
		}
		tp.OnComplete(FadeInDone);
		// The current tween is kept so StopFading can kill whichever phase is running.
		tweener = HOTween.To(sprite, fadeInTime, tp);
	}
	
	public void FadeInDone()
	{
		FadeOut();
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
		if(destroyAfterOneTurn) {
			Destroy(gameObject);
			return;
		}
		FadeIn(false);
	}
}
