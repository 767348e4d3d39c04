/*
 * Shows the main menu. The title and mode buttons store the chosen JetpackMode in the shared
 * settings and load the relay scene "replay", which opens the level. Keys act as shortcuts, and
 * two buttons open test scenes.
 */
using UnityEngine;

public class mainmenu : MonoBehaviour {
	
	private string[] possibles = new string[]{
		"Jetpack Kurt",
		"Start Playing Jetpack",
		"Start Playing JumpJet",
		"Start Playing FPJet"
	};
	

	// Use this for initialization
	void Start () {
		gameObject.AddComponent<BuildDate>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Return)) {
			SETTINGS.jetpackMode = JetpackMode.Jetpack;
			Application.LoadLevel("replay");
		}
		if(Input.GetKeyDown(KeyCode.Space)) {
			SETTINGS.jetpackMode = JetpackMode.Jumpjet;
			Application.LoadLevel("replay");
		}
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}

		if(Input.GetKeyDown(KeyCode.W)) {
			Application.LoadLevel("testwraptrimesh");
		}
		if(Input.GetKeyDown(KeyCode.I)) {
			Application.LoadLevel("testislandfactory");
		}
	}

	void OnGUI () {
		Rect r = new Rect(Screen.width*0.2f, 0,
		                  Screen.width*0.6f, Screen.height*0.12f);
		var cnt = possibles.Length;
		for(var i=0; i<cnt; i++) {
			// Rows are centred at (i+1)/(cnt+2) of the screen height; with four entries and a
			// 600-pixel screen, row 0 is centred at 100.
			r.y = Screen.height*(i+1)/(cnt+2);
			r.y -= r.height*0.5f;
			if(i==0) {
				GUI.Label(r, possibles[i], OurStyles.LABELCJ());
				continue;
			}
			if(GUI.Button(r, possibles[i], OurStyles.BUTTONBASE())) {
				// The button's list position is used directly as the mode value, so the list order
				// has to match JetpackMode's order.
				SETTINGS.jetpackMode = (JetpackMode)i;
				AppEventLogger.SendAppEventGeneric("StartJetpack:"+SETTINGS.jetpackMode.ToString());
				Application.LoadLevel("replay");
			}
		}


		var colw = Screen.width*0.4f;
		r = new Rect(Screen.width*0.01f, Screen.height*0.8f, colw, Screen.height*0.1f);
		if(GUI.Button(r, "water wrap test", OurStyles.BUTTONBASE())) {
			AppEventLogger.SendAppEventGeneric("Start:WaterWrapTest");
			Application.LoadLevel("testwraptrimesh");
		}
		// The second button starts a tenth of a column width after the first one.
		r.x += colw*1.1f;
		if(GUI.Button(r, "island factory", OurStyles.BUTTONBASE())) {
			AppEventLogger.SendAppEventGeneric("Start:IslandFactory");
			Application.LoadLevel("testislandfactory");
		}
	}
	
}
