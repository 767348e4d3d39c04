/*
 * Keeps 30 small camera-facing quads scattered in a 30-unit cube around target. Any quad that
 * leaves the cube is wrapped to the far side, so dust always surrounds the moving target. Start
 * builds each mesh, material and position, so target must be set first.
 */
using UnityEngine;
using System;

// sets up a bunch of billboarded quads.

public class MoteSystem : MonoBehaviour {

	public Transform target;
	
	const float limitDistance = 15;
	const int numMotes = 30;
	
	GameObject[] motes;
	
	void Start() {
		var mat = Instantiate (Resources.Load<Material>("Materials/mote1")) as Material;
		Material mat2 = null;
		
		mat2 = Instantiate(Resources.Load<Material>("Textures/particles/dust_mote_sheet_mtl")) as Material;
		
		motes = new GameObject[numMotes];
		for(var i=0; i<numMotes; i++) {
			var go = new GameObject(string.Format ("MoteSystem:{0}",i));
			var mf = go.AddComponent<MeshFilter>();
			
			// radius grows with the mote index
			float rad = 0.05f + 0.1f * (float)i/numMotes;
			// trig the verts to be bills
			var angle = UnityEngine.Random.Range (0,Mathf.PI*2);
			// The corners are v, v turned 90°, -v and -v turned back, making a square with
			// half-diagonal rad at a random tilt. rad runs from 0.05 to about 0.147.
			var dx = Mathf.Sin(angle) * rad;
			var dy = Mathf.Cos(angle) * rad;
			
			var verts = new Vector3[]{
				new Vector3(-dx,dy),
				new Vector3( dy,dx),
				new Vector3( dx,-dy),
				new Vector3(-dy,-dx)
			};
			
			var uvs = new Vector2[] {
				new Vector2(0,0),
				new Vector2(1,0),
				new Vector2(1,1),
				new Vector2(0,1)
			};
			
			
			if(mat2 != null) {
				
				
			// pick one of the first 12 cells of a 4x4 sheet
				int motePattern = UnityEngine.Random.Range (0,12);
				
				var divi = 0.25f;
				// The column is pattern&3 and the row is pattern/4, counted down from the top. For
				// example, pattern 6 gives the cell from (0.5,0.5) to (0.75,0.75).
				var x1 = (motePattern&3)*divi; 
				var y1 = (motePattern/4)*divi;
				y1 = 0.75f - y1;
				uvs = new Vector2[] {
					new Vector2(x1,y1),
					new Vector2(x1+divi,y1),
					new Vector2(x1+divi, y1+divi),
					new Vector2(x1, y1+divi)
				};
				
			}
			
			var t = new int[] { 2, 1, 0, 2, 0, 3 };
			
			mf.mesh.vertices = verts;
			mf.mesh.uv = uvs;
			mf.mesh.triangles = t;
			mf.mesh.RecalculateNormals();
			mf.mesh.RecalculateBounds();
			
			go.AddComponent<MeshRenderer>();
			go.renderer.material = mat;
			
			
			if(mat2 != null) {
				// The sheet material replaces the plain one whenever it has loaded.
				go.renderer.material = mat2;
			}
			
			go.transform.position = target.position + new Vector3(
				UnityEngine.Random.Range (-limitDistance,limitDistance),
				UnityEngine.Random.Range (-limitDistance,limitDistance),
				UnityEngine.Random.Range (-limitDistance,limitDistance)
			);
			
			motes[i] = go;
		}
	}
	
	void UpdateParticle(GameObject p) {
		// Each axis is checked separately: a mote 16 below the target moves to 14 above. Only one
		// shift is made per axis per frame, so a mote far outside takes several frames to return.
		if(p.transform.position.x < target.position.x - limitDistance) {
			p.transform.position += Vector3.right * limitDistance*2;
		}
		if(p.transform.position.x > target.position.x + limitDistance) {
			p.transform.position += Vector3.left * limitDistance*2;
		}
		if(p.transform.position.y < target.position.y - limitDistance) {
			p.transform.position += Vector3.up * limitDistance*2;
		}
		if(p.transform.position.y > target.position.y + limitDistance) {
			p.transform.position += Vector3.down * limitDistance*2;
		}
		if(p.transform.position.z < target.position.z - limitDistance) {
			p.transform.position += Vector3.forward * limitDistance*2;
		}
		if(p.transform.position.z > target.position.z + limitDistance) {
			p.transform.position += Vector3.back * limitDistance*2;
		}
		
		// Turning each quad toward the camera every frame is what billboards it.
		p.transform.LookAt(Camera.main.transform);
	}
	
	void Update() {
		
		foreach(var p in motes) {
			UpdateParticle(p);
		}
	}
}
