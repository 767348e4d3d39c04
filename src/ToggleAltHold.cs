/*
 * Draws a top-right button that flips the saved automatic altitude-hold mode, tinted green while
 * it is on and gray while it is off.
 */
using UnityEngine;

public class ToggleAltHold : MonoBehaviour
{
	void OnGUI ()
	{
		Rect r = new Rect (Screen.width * 0.69f, Screen.height * 0.01f, Screen.width * 0.3f, Screen.height * 0.08f);
		GUI.color = Color.gray;
		if (SETTINGS.AltitudeHoldAutomaticMode) {
			GUI.color = Color.green;
		}
		if (GUI.Button (r, "Auto altitude hold", OurStyles.BUTTONBASE (12))) {
			SETTINGS.AltitudeHoldAutomaticMode = !SETTINGS.AltitudeHoldAutomaticMode;
		}
	}
}
