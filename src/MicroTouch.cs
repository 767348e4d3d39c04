/*
 * Gathers this frame's touches into one MicroTouch array. In the Windows or macOS editor, a mouse
 * touch is placed first while button 0 is held or was just released.
 */
using UnityEngine;
/*
 * MicroTouch is just a representation of a touch point.
 * 
 * Look for touches in MicroTouch.GatherMicroTouches().  This wrapper handles the case
 * when running inside the editor: it adds a simulated touch when the mouse
 * button is held or has just been released, alongside the real touches.
 * 
 * */
public class MicroTouch {

	
	public int fingerId;
	public TouchPhase phase;

	
	public Vector3 position;
	
	
	public static MicroTouch[] GatherMicroTouches() {
		bool useMousePosition = false;
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			if(Input.GetMouseButton (0) || Input.GetMouseButtonUp (0)) {
				useMousePosition = true;
			}
		}
		
		var length = Input.touches.Length;
		
		if(useMousePosition) {
			length +=1;
		}
		var res = new MicroTouch[length];
		
		var ind =0;
		
		if(useMousePosition) {
			var simTouch = new MicroTouch();
			// -99 keeps the mouse touch apart from the fingerId values of real touches.
			simTouch.fingerId=-99;
			simTouch.position = Input.mousePosition;
			simTouch.phase = TouchPhase.Moved;
			// The phase defaults to Moved; a press makes it Began and a release makes it Ended,
			// with Ended winning if both happen.
			if(Input.GetMouseButtonDown(0)) { simTouch.phase = TouchPhase.Began; }
			if(Input.GetMouseButtonUp  (0)) { simTouch.phase = TouchPhase.Ended; }
			
			res[ind++] = simTouch;
		}
		
		foreach(var t in Input.touches) {
			var ret = new MicroTouch();
			ret.fingerId = t.fingerId;
			ret.position = t.position;
			ret.phase = t.phase;
			res[ind++] = ret;
		}
		
		return res;
	}
}
