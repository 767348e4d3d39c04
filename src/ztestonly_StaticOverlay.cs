/*
 * Instantiates the StaticOverlayOne prefab and sets its overlay Intensity each frame so it swings
 * between 0.5 and 1.5.
 */
using UnityEngine;

public class ztestonly_StaticOverlay : MonoBehaviour
{
    StaticOverlay so;

	void Start ()
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/StaticOverlayOne")) as GameObject;
        so = go.GetComponent<StaticOverlay>();
        Camera c = go.GetComponentInChildren<Camera>();
	}
	
	void Update ()
    {
        so.Intensity = 1f + Mathf.Sin(Time.time*10f)*0.5f;
	}
}
