// The game's screen size, set at start from the camera's resolution.
public class GScreen {
	public static float width;
	public static float height;
}
