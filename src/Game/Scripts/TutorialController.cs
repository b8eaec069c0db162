/*
 * Runs the in-game tutorial as a sequence of five child panels, tut_1 to tut_5, shown one at a
 * time. ShowTutorialPart hides every panel, sets the static PART to TUT_PAUSE and stores the
 * upcoming part in PART_NEXT. A coroutine then waits, shows the requested panel and copies
 * PART_NEXT into PART. Parts 1 to 3 advance only when outside code calls ShowTutorialPart, while
 * parts 4 and 5 schedule their successors themselves. Part 6 ends the tutorial: it resumes play,
 * restores the rocket and shield counts read in Awake, and destroys this object.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using System.Collections.Generic;

public class TutorialController : MonoBehaviour {

	public enum TutorialPart {
		TUT_1_TILT,
		TUT_2_ACCEL,
		TUT_3_GUN,
		TUT_4_ROCKETS_SHIELD,
		TUT_5,
		TUT_PAUSE,
		/// <summary>
		/// UNKNOWN shares TUT_1_TILT's underlying value, so the two compare equal.
		/// </summary>
		UNKNOWN = TUT_1_TILT
	}

	private GameObject tut1;
	private GameObject tut2;
	private GameObject tut3;
	private GameObject tut4;
	private GameObject tut5;

	private RocketLauncherButtonManager rocketButton;
	private ShieldButtonManager shieldButton;
	protected HeroController heroController;

	public static TutorialPart PART;
	public static TutorialPart PART_NEXT;

	private int rocketsBeforeTutorial;
	private int shieldsBeforeTutorial;

	/// <summary>
	/// Keys 1 to 5 match the ids passed to ShowTutorialPart.
	/// </summary>
	private Dictionary<int, GameObject> tuts = new Dictionary<int, GameObject>();

	void Awake() {
		tut1 = Utils.FindChild(gameObject, "tut_1");
		tuts.Add(1, tut1);
		tut2 = Utils.FindChild(gameObject, "tut_2");
		tuts.Add(2, tut2);
		tut3 = Utils.FindChild(gameObject, "tut_3");
		tuts.Add(3, tut3);
		tut4 = Utils.FindChild(gameObject, "tut_4");
		tuts.Add(4, tut4);
		tut5 = Utils.FindChild(gameObject, "tut_5");
		tuts.Add(5, tut5);
		HideAllTutorialParts();
		// Centres the tutorial on screen at the tutorial z layer.
		transform.localPosition = new Vector3(GScreen.width / 2, GScreen.height / 2, SpawnParams.Z_TUTORIAL_VALUE);
		rocketButton = GameObject.Find(Params.ROCKET_LAUNCHER_NAME).GetComponent<RocketLauncherButtonManager>();
		shieldButton = GameObject.Find(Params.SHIELD_BUTTON_NAME).GetComponent<ShieldButtonManager>();
		heroController = GameObject.FindGameObjectWithTag(Params.HERO_TAG_NAME).GetComponent<HeroController>();
		// The counts are captured before the tutorial changes them, so RefillArmory can put them
		// back at the end.
		rocketsBeforeTutorial = PersistManager.GetRockets();
		shieldsBeforeTutorial = PersistManager.GetShields();
	}

	private void HideAllTutorialParts() {
		foreach (KeyValuePair<int, GameObject> tut in tuts) {
			tut.Value.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Returns the panel for the given id but hides it along with the others, so it stays hidden
	/// until the coroutine's delay has passed.
	/// </summary>
	private GameObject SetTutorialPartsInvisible(int part) {
		GameObject activatedTutPart = null;
		foreach (KeyValuePair<int, GameObject> tut in tuts) {
			int key = tut.Key;
			GameObject value = tut.Value;
			if (key == part)
				activatedTutPart = value;
			value.SetActiveRecursively(false);
		}
		return activatedTutPart;
	}

	private GameObject SetTutorialPartVisible(int part) {
		GameObject activatedTutPart = null;
		foreach (KeyValuePair<int, GameObject> tut in tuts) {
			int key = tut.Key;
			GameObject value = tut.Value;
			if (key == part) {
				activatedTutPart = value;
				value.SetActiveRecursively(true);
			}
			else
				value.SetActiveRecursively(false);
		}
		return activatedTutPart;
	}

	public void ShowTutorialPart(int id) {
		Debug.Log("[ShowTutorialPart] -> " + id);
		GameObject go = SetTutorialPartsInvisible(id);

		// Parts 1, 2, 3 and 5 appear one second after the call, and part 4 after three.
		float delay = 1f;
		PART = TutorialPart.TUT_PAUSE;

		if (id == 1) {
			PART_NEXT = TutorialPart.TUT_1_TILT;
		}
		else if (id == 2) {
			PART_NEXT = TutorialPart.TUT_2_ACCEL;
		}
		else if (id == 3) {
			PART_NEXT = TutorialPart.TUT_3_GUN;
		}
		else if (id == 4) {
			delay = 3f;
			PART_NEXT = TutorialPart.TUT_4_ROCKETS_SHIELD;
		}
		else if (id == 5) {
			delay = 1f;
			PART_NEXT = TutorialPart.TUT_5;
		}
		else if (id == 6) {
			GameManager.SetGameState(GameManager.GameState.GAME_PLAY);
			RefillArmory();
			PersistManager.SetTutorialDone();
			Destroy(gameObject);
			return;
		}
 
		// An id outside 1 to 6 leaves PART_NEXT unchanged and go null, so the coroutine ends up
		// hiding every panel.
		StartCoroutine(SetTutorialPartActive(delay, go, id));

	}

	private IEnumerator SetTutorialPartActive(float delay, GameObject go, int id) {
		// Part 4 strips the fading highlight that part 3 put on the gun button, and part 5 strips
		// the ones part 4 put on the rocket and shield buttons, resetting their colour to white.
		if (id == 4) {
			GameObject gunButton = GameObject.Find("gun_btn_unselected");
			gunButton.GetComponent<TutorialButtonController>().StopFading();
			Destroy(gunButton.GetComponent<TutorialButtonController>());
			gunButton.GetComponent<tk2dSprite>().color = Color.white;
		}
		if (id == 5) {
			GameObject rocketButton = GameObject.Find("rocketlauncher_btn_unselected");
			rocketButton.GetComponent<TutorialButtonController>().StopFading();
			Destroy(rocketButton.GetComponent<TutorialButtonController>());
			rocketButton.GetComponent<tk2dSprite>().color = Color.white;
			GameObject shieldButton = GameObject.Find("shield_btn_unselected");
			shieldButton.GetComponent<TutorialButtonController>().StopFading();
			Destroy(shieldButton.GetComponent<TutorialButtonController>());
			shieldButton.GetComponent<tk2dSprite>().color = Color.white;
		}

		yield return new WaitForSeconds(delay);
		SetTutorialPartVisible(id);

		if (id == 3) {
			GameObject.Find("gun_btn_unselected").AddComponent<TutorialButtonController>();
		}
		if (id == 4) {
			GameObject.Find("rocketlauncher_btn_unselected").AddComponent<TutorialButtonController>();
			GameObject.Find("shield_btn_unselected").AddComponent<TutorialButtonController>();
			// Part 4 stays on screen for 4 seconds, then part 5 appears after its own 1 second
			// delay.
			StartCoroutine(WaitForNextTutorialPart(4f, 5));
		}
		if (id == 5) {
			// Seven seconds after part 5 appears, id 6 ends the tutorial.
			StartCoroutine(WaitForNextTutorialPart(7f, 6));
		}


		// PART moves past TUT_PAUSE only after the panel is visible. During the delay it reads
		// TUT_PAUSE.
		PART = PART_NEXT;
	}

	private IEnumerator WaitForNextTutorialPart(float delay, int nextIndex) {
		yield return new WaitForSeconds(delay);
		ShowTutorialPart(nextIndex);
	}

	/// <summary>
	/// Writes the saved counts to persistent storage and to the hero, then refreshes both buttons
	/// so they match.
	/// </summary>
	public void RefillArmory() {
		PersistManager.SetRockets(rocketsBeforeTutorial);
		heroController.RocketsNum = rocketsBeforeTutorial;
		rocketButton.UpdateButton();
		PersistManager.SetShields(shieldsBeforeTutorial);
		heroController.ShieldsNum = shieldsBeforeTutorial;
		shieldButton.UpdateButton();
    }
}
