/*
 * Sets one layer on a GameObject and, by recursing through its transform's children, on every
 * descendant.
 */
using UnityEngine;

/*
 * Presently, the only function at this time was to setup layers on owned gameObjects without nested heirarchy code. :)
 * */

public class MyUtils : MonoBehaviour {

	
	
	
    public static void SetLayerRecursively(GameObject go, int layer) {
        go.layer = layer;
		foreach(Transform t in go.transform) {
			SetLayerRecursively(t.gameObject, layer);
		}
    }
}
