/*
 * Test scene that builds terrain from the heightmap_001 resource, scaled by (5,30,5).
 */
using UnityEngine;

public class testheightmap : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var levelController = 
			HeightMapLevelController.Create
				("heightmaps/heightmap_001",
				 new Vector3(5,30,5),
				 null);

	}
}
