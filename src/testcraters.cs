/*
 * Builds a 7 by 7 grid of moon-textured planes, 10 units apart, and drops a crater copy on about
 * one in four of them.
 */
using UnityEngine;

public class testcraters : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		var mat = Instantiate( Resources.Load<Material>
		                      ("Textures/moon/moontex1_mtl") ) as Material;

		var pfCs = CraterFactory.Create(Vector3.one);
		pfCs.AddComponent<MeshCollider>();

		for(var i=-3; i<=3; i++) {
			for(var j=-3; j<=3; j++) {
				var p = new Vector3(i,0,j)*10;
				var go = GameObject.CreatePrimitive(PrimitiveType.Plane);
				go.transform.position = p;
				go.renderer.material = mat;

				// The integer Range excludes 4, so values 0 to 3 give a one-in-four chance.
				if(Random.Range(0,4)==0) {
					var go2 = Instantiate(pfCs) as GameObject;
					go2.transform.position = p + new Vector3( Random.Range(-3f, 3f), 0,
					                                         Random.Range(-3f, 3f) );
					go2.transform.localScale = Vector3.one * Random.Range(0.6f, 1f);
				}
			}
		}

		// Only the copies stay; the template crater is removed.
		Destroy(pfCs);
	}
}
