/*
 * Test scene that places a single capturable landing site at the world origin.
 */
using UnityEngine;


public class testhelipad : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		LandingSiteCapturable.Create(Vector3.zero);
	}
}
