/*
 * Shows three islands built from one texture on a low-poly ocean while the camera circles them.
 */
using UnityEngine;


public class testislandfactory : MonoBehaviour {
	
	MakeTerrainLowPolyOcean ocean;
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<Escape>();

		ocean = MakeTerrainLowPolyOcean.Create(50, 7);

		var tex = Resources.Load<Texture2D>("Textures/Islands/islands1");
		for(int i=0; i<3; i++) {
			var go = IslandFactory.Create(tex, i, 4, 1);
			go.transform.position = Vector3.forward*(i-1)*40;
		}
	
	}

	void Update () {
		var r = Quaternion.Euler(0, 40*Time.time, 0);
		// The camera orbits at radius 70 and height 20, at 40 degrees a second; the ocean is kept
		// 60 units beyond the origin, opposite the camera.
		var camloc = r*(Vector3.back*70 + Vector3.up*20);
		Camera.main.transform.position = camloc;
		Camera.main.transform.LookAt(Vector3.up*camloc.y);

		ocean.transform.position = r*(Vector3.forward*60);
		
		ocean.MyUpdate();
	}
}
