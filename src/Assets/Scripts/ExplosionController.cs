/*
 * Plays the attached animated sprite, moving it down by ExplosionSpeed per second to keep pace
 * with the exploding object. When the clip ends it calls the optional completion delegate, then
 * destroys itself.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour {
	
	private float explosionSpeed_;
	
	public float ExplosionSpeed {
		get {return explosionSpeed_;}
		set {explosionSpeed_ = value;}
	}
	
	public ExplosionCompleteDelegate explosionCompleteDelegate = null;
	
	private tk2dAnimatedSprite animatedSprite;
	
	void Start () {
		animatedSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
		animatedSprite.animationCompleteDelegate = AnimationCompleted;

		animatedSprite.Play();		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate( Vector3.down * Time.deltaTime * explosionSpeed_, Space.Self);
	}
	
	private void AnimationCompleted(tk2dAnimatedSprite sprite, int clipId) {
		if (explosionCompleteDelegate != null) 
		{
			explosionCompleteDelegate();
		}
		Destroy(gameObject);
	}
	
	public delegate void ExplosionCompleteDelegate();
}
