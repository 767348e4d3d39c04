/*
 * Drifts the main texture offset every frame and accumulates it in o; both the direction and the
 * speed of the drift oscillate with time.
 */
using UnityEngine;

public class LavaUVSwirler : MonoBehaviour {

    private Vector2 o = new Vector2();

	void Update () {
        float a = Mathf.PI * 2.0f * Mathf.Sin(Time.time);
        float len = 0.5f * (1 + Mathf.Sin(Time.time * 0.7f));
        o = o + new Vector2(Mathf.Sin(a) * len, Mathf.Cos(a) * len) * Time.deltaTime;
        renderer.material.mainTextureOffset = o;
    }
}
