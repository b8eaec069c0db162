/*
 * Turns raw input into listener calls. On Android it reads touches and the back key. Elsewhere it
 * treats the Fire1 button as a single touch at the mouse position. A press or release is dropped
 * if its x falls in the left HUD strip, or if GameManager reports a HUD button at that point.
 * Otherwise it reaches every registered ITouchListener in the order they were added. Awake
 * replaces the listener list, so AddListener calls made before Awake are lost.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour {

	private GameManager gameManager;
	private LinkedList<ITouchListener> touchListeners = new LinkedList<ITouchListener>();
	
	public struct TouchObject
	{
	    public Vector3 position;
	    public TouchPhase phase;    
		public Touch touch;
	}
	
	
	public void AddListener(ITouchListener listener){
		// A null listener is ignored, so the dispatch loops never meet one.
		if (listener != null){
			touchListeners.AddLast(listener);
		}
	}
		// Use this for initialization
	void Awake () {
		gameManager = GetComponent<GameManager>();
		touchListeners = new LinkedList<ITouchListener>();		
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//Android
		if (Application.platform == RuntimePlatform.Android){
			//back buttton
			if (Input.GetKeyDown(KeyCode.Escape)){
				// The back key reaches every listener whatever the touch position, with no HUD
				// filtering.
				foreach(ITouchListener touchListener in touchListeners){
					touchListener.BackPressed();
				}	
			}
			TouchControl();		
		}else{		
			MouseControl();	
		}

	}
	
	
	
	void TouchControl(){
		int touchNo = 0;
		foreach (Touch touch in Input.touches){
			touchNo++;
			// Only the Began and Ended phases are forwarded. Moved, Stationary and Canceled
			// touches are dropped.
			if (touch.phase == TouchPhase.Began){
				if (IsHudSection(touch.position.x)) continue;
			    TouchObject touchObject = new TouchObject();
				touchObject.touch = touch;
				touchObject.position = touch.position;  
			    touchObject.phase = touch.phase;
				
				TouchedStarted(touchObject);
			} else
			if (touch.phase == TouchPhase.Ended){				
				if (IsHudSection(touch.position.x)) continue;
				TouchObject touchObject = new TouchObject();
				touchObject.touch = touch;
				touchObject.position = touch.position;  
			    touchObject.phase = touch.phase;
				TouchedEnded(touchObject);
			} 
		}
	}
	
	void MouseControl(){
		if (Input.GetButtonDown("Fire1")){
			// A press in the HUD strip returns at once, so a release in the same frame is not
			// checked either.
			if (IsHudSection(Input.mousePosition.x)) return;
			TouchObject touchObject = new TouchObject();
			touchObject.position = Input.mousePosition;
			touchObject.phase = TouchPhase.Began;
			TouchedStarted(touchObject);
		} 
		
		if (Input.GetButtonUp("Fire1")){
			if (IsHudSection(Input.mousePosition.x)) return;
			TouchObject touchObject = new TouchObject();
			touchObject.position = Input.mousePosition;
			touchObject.phase = TouchPhase.Ended;
			TouchedEnded(touchObject);
		} 
		else {
		}
	}
	
	private void TouchedStarted(TouchObject touch){
		// Second filter after IsHudSection. Both the strip check and GameManager's button check
		// must pass before listeners hear of the touch.
		if (!gameManager.IsHudButtonsPressed(touch.position.x, touch.position.y) ){
			foreach(ITouchListener touchListener in touchListeners){
				touchListener.TouchedStarted(touch);
			}
		}
	}
	
	private void TouchedEnded(TouchObject touch){
		if (!gameManager.IsHudButtonsPressed(touch.position.x, touch.position.y) ){
			foreach(ITouchListener touchListener in touchListeners){
				touchListener.TouchedEnded(touch);
			}
		}
	}
	
	/// <summary>
	/// The strip is the left 20 percent on tablets and 30 percent otherwise. On a 480-wide phone,
	/// any x up to 144 is treated as HUD.
	/// </summary>
	public static bool IsHudSection(float x){
		if (PortingHelper.TABLET){
			return x <= GScreen.width * 0.2f;
		}else{
			return x <= GScreen.width * 0.3f;
		}
	}
	
}
