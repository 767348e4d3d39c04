/*
 * Sets up the FPJet scene by adding the Escape handler and Game3.
 */
using UnityEngine;

public class playing_fpjet : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<Escape>();
		gameObject.AddComponent<Game3>();
	}
}
