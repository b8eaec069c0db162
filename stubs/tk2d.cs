// Stand-in for 2D Toolkit (tk2d): sprites are blank placeholders of a given size with a colour,
// text meshes show their text once committed, and buttons hit-test the pointer against their collider.
using UnityEngine;

public class tk2dSpriteCollectionData : Object { }

public class tk2dBaseSprite : MonoBehaviour {
	// The placeholder's size in pixels.
	public Vector2 size;
	[SerializeField] Color color_ = Color.white;

	public Color color { get { return color_; } set { color_ = value; } }

	public Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0)); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite {
	[SerializeField] Rect clipRect = new Rect(0, 0, 1, 1);

	public Rect ClipRect { get { return clipRect; } set { clipRect = value; } }
}

public class tk2dAnimatedSprite : tk2dSprite {
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationCompleteDelegate animationCompleteDelegate;
	// How long the clip lasts, in seconds.
	public float clipTime = 0.5f;
	float playedTime = -1;

	public void Play() { playedTime = 0; }

	void Update() {
		if (playedTime < 0) {
			return;
		}
		playedTime += Time.deltaTime;
		if (playedTime >= clipTime) {
			playedTime = -1;
			if (animationCompleteDelegate != null) {
				animationCompleteDelegate(this, 0);
			}
		}
	}
}

public class tk2dTextMesh : MonoBehaviour {
	[SerializeField] string text_ = "";
	[SerializeField] string shown = "";
	[SerializeField] Color color_ = Color.white;

	public string text { get { return text_; } set { text_ = value; } }
	public Color color { get { return color_; } set { color_ = value; } }
	// What is on screen: the text as of the last Commit.
	public string ShownText { get { return shown; } }

	public void Commit() { shown = text_; }
}

public class tk2dCamera : MonoBehaviour {
	public Vector2 forceResolution;
}

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	bool pressed;

	void Update() {
		Collider box = GetComponent<Collider>();
		if (box == null) {
			return;
		}
		Bounds b = box.bounds;
		bool over = b.Contains(new Vector3(Input.mousePosition.x, Input.mousePosition.y, b.center.z));
		if (Input.GetButtonDown("Fire1") && over) {
			pressed = true;
			if (ButtonDownEvent != null) {
				ButtonDownEvent(this);
			}
		} else if (Input.GetButtonUp("Fire1") && pressed) {
			pressed = false;
			if (ButtonUpEvent != null) {
				ButtonUpEvent(this);
			}
			if (over && targetObject != null && messageName != "") {
				targetObject.SendMessage(messageName);
			}
		}
	}
}
