using UnityEngine;

public class Utils {

	/// <summary>
	/// Screen lengths are laid out for an 800-pixel-wide screen; this scales one to the real width.
	/// </summary>
	public static float getX(float x) {
		return x * Screen.width / 800f;
	}
}
