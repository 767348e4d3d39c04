/*
 * Builds a flat 21 by 21 floor of cement cubes, then runs the tutorial as a coroutine. The
 * coroutine waits on the thruster touch and on height before loading the replay scene. Start
 * changes status and notify over many frames, and OnGUI draws them every frame.
 */
using UnityEngine;
using System.Collections;

/*
 * creates a level which is a giant platform made of small cement crates.
 * Then monitors player tutorial task progress as described by the comments.
 * 
 */
public class MakeTutorial1Level : MonoBehaviour {

	
	public static GameObject Create() {
		var root = new GameObject("MakeTutorial1Level.Create()");
		root.AddComponent<MakeTutorial1Level>();
		
		
		var cubesize = 5.0f;
		

		for(int z=-10; z<=10; z++) {
			for(int x=-10; x<=10; x++) {
				var x1 = x*cubesize;
				// Cubes sit half a size down, so their tops form a surface at y = 0 spanning -52.5
				// to 52.5 in x and z.
				var y1 = -cubesize * 0.5f;
				var z1 = z*cubesize;
				var pos = new Vector3(x1,y1,z1);
				
				var go = Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"), pos, Quaternion.identity) as GameObject;
				go.transform.parent = root.transform;
				go.transform.localScale = Vector3.one * cubesize;
			}
		}
		
		SpawnPointTracker.AddGround(new Vector3(0,2,0),-1);
		
		
		return root;
		
		
	}
	
	
	string status = null;
	string notify = null;
	Rect r_notify;
	
	
	IEnumerator Start() {
		
		Game1.enableFlightInstruments = false;
		Game1.enableAltitudeHold = false;
		
		// Waiting zero seconds yields one frame before Game1.pt1c is touched.
		yield return new WaitForSeconds(0);
		Game1.pt1c.enabled = false;
		notify = null;
		
		status = "Welcome to Main Thruster Tutorial!";
		yield return new WaitForSeconds(2);
		// Recorded 0.2 above the current height, and the final step ends once the object drops
		// back to this level.
		var ySurface = Game1.pt1c.transform.position.y + 0.2f;
		
		status = null;
		yield return new WaitForSeconds(0.5f);
		
		status = "Today we will learn the Main Thruster Control.";
		yield return new WaitForSeconds(2);
		status = null;
		yield return new WaitForSeconds(0.5f);
		
		status = "Place finger on thruster control area";
		Game1.pt1c.enabled = true;
		notify = "HERE";
		r_notify = Game1.pt1c.vabright.r_downable;
		// Places the HERE label over the thruster touch area, moved down a tenth of its height.
		r_notify.y += r_notify.height * 0.1f;
		while(Game1.pt1c.vabright.fingerDown==false) {
			yield return new WaitForSeconds(0);
		}
		
		status = "Excellent! Now place and move that finger upwards to climb.";
		notify = null;
		while(Game1.pt1c.transform.position.y<20) {
			yield return new WaitForSeconds(0);
		}
		
		status = "Liftoff! Okay, cut thruster power now...\nLift your finger off and fall back to the surface.";
		
		while(Game1.pt1c.transform.position.y>ySurface) {
			yield return new WaitForSeconds(0);
		}
		
		
		status = "Main Thruster Tutorial Completed.";
		yield return new WaitForSeconds(3);
		status = null;
		
		Application.LoadLevel("replay");
	}
	
	void OnGUI() {
		if(status != null) {
			Rect r = new Rect (Screen.width * 0.1f, Screen.height * 0.01f, Screen.width * 0.8f, Screen.height * 0.08f);
			GUI.color = Color.white;
			GUI.Label(r, status, OurStyles.LABELCJ(12));
		}
		
		if(notify!=null) {
			// Shows the label only during the first half of each second, so it blinks.
			if(Time.time-Mathf.Floor(Time.time) < 0.5f ) {
				GUI.color = Color.yellow;
				
				GUI.Label(r_notify, notify, OurStyles.LABELCJ(16) );
			}
		}
	}
}
