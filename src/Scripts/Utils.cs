/*
 * Two static helpers: a depth-first search for a GameObject by name, and a check of elapsed time
 * against a wait.
 */
using UnityEngine;

public class Utils {
	
	// A descendant by name, inactive ones too.
	public static GameObject FindChild(GameObject parent, string name) {
		foreach (Transform child in parent.transform) {
			if (child.gameObject.name == name) {
				return child.gameObject;
			}
			// The search is depth-first, so a match deep under an earlier child wins over a later
			// direct child.
			GameObject found = FindChild(child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
	
	public static bool TimeHasCome(float elapsedTime, float waitTime) {
		return elapsedTime >= waitTime;
	}
}
