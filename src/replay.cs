/*
 * Relay scene: it reads the chosen mode from the shared settings and loads that mode's level at
 * once. Any mode not listed goes back to the main menu.
 */
using UnityEngine;

public class replay : MonoBehaviour {
	// Use this for initialization
	void Start () {
		switch(SETTINGS.jetpackMode) {
		default:
			Application.LoadLevel("mainmenu");
			break;
		case JetpackMode.Jetpack:
			Application.LoadLevel("playing_jetpack");
			break;
		case JetpackMode.Jumpjet:
			Application.LoadLevel("playing_jumpjet");
			break;
		case JetpackMode.FPJump:
			Application.LoadLevel("playing_fpjet");
			break;
		}
	}
}
