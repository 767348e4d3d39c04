/*
 * Starts the Jetpack level: it sets up Game1, lets the level chooser run, then creates the player
 * controller and hands it the scene's engine sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class playing_jetpack : MonoBehaviour {
	
	public AudioSource as_EngineRumble; 
	public AudioSource as_EngineHiss; 
	public AudioSource as_EngineWhine; 
	// Use this for initialization
	IEnumerator Start () {
		gameObject.AddComponent<Escape>();
		Escape.NeedConfirmation = false; // during the level-playing setup
		
		Game1.InitGame();
		
		gameObject.AddComponent<LevelChooser1>();
		
		var toggleAltHold = gameObject.AddComponent<ToggleAltHold>();
		// Polls every frame until a level has been picked; ToggleAltHold exists only during this
		// wait.
		while(Game1.theLevel==null) {
			yield return new WaitForSeconds(0);
		}
		Destroy(toggleAltHold);

		Escape.WhereTo = "replay"; // this is where we go after a victory
		Escape.NeedConfirmation = true; // while in-game, we want to protect ourselves against an accidental ESC
		
		Game1.pt1c = PlayerType1Controller.Create();
		Game1.pt1c.as_EngineRumble = as_EngineRumble;
		Game1.pt1c.as_EngineHiss = as_EngineHiss;
		Game1.pt1c.as_EngineWhine = as_EngineWhine;
	}
}
