using UnityEngine;

public static partial class Levels {
	static void Gameplay() {
		Camera();
	}
}
