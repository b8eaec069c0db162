/*
 * Loads a scene by name through Unity's Application.LoadLevel.
 */
using UnityEngine;

public class LevelLoader {
	
	public static void LoadLevel(string levelName) {
		Application.LoadLevel(levelName);
	}
}
