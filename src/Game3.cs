/*
 * Spawns the player ship above and behind the origin, then swaps every object named landingpad1
 * for a landing pad built at its position and x scale.
 */
using UnityEngine;

public class Game3 : MonoBehaviour {
	// Use this for initialization
	void Start () {
        Game3PlayerController.Create(Vector3.up * 10f + Vector3.back * 10f, 0f);

        Transform[] ats = FindObjectsOfType<Transform>();
        foreach(Transform x in ats) {
            if(x.name == "landingpad1") {
                LandingPadController.Create(x.position, x.localScale.x);
                GameObject.Destroy(x.gameObject);
            }
        }
	}
}
