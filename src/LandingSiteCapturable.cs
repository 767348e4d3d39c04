/*
 * Spawns a helipad prefab that carries this component and an empty child named "Fuse". On Start it
 * places a flagpole 4 units out at a random bearing and parents the flagpole to the pad. While a
 * collider stays in the trigger, it passes the Fuse and the frame time to the flagpole's capture
 * step.
 */
using UnityEngine;

public class LandingSiteCapturable : MonoBehaviour {

    public static LandingSiteCapturable Create(Vector3 pos) {
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/helipad1")) as GameObject;
        go.transform.position = pos;
        LandingSiteCapturable lsc = go.AddComponent<LandingSiteCapturable>();
        lsc.Fuse = new GameObject("Fuse");
        lsc.Fuse.transform.parent = lsc.transform;
        lsc.Fuse.transform.localPosition = Vector3.zero;
        return lsc;
    }

    public GameObject Fuse = null;
    private Flagpole1Controller fp1c = null;

    protected void Start() {
        float angle = UnityEngine.Random.Range(0, 360f);
        Vector3 pos = this.transform.position + Quaternion.Euler(0, angle, 0) * Vector3.forward * 4.0f;
        fp1c = Flagpole1Controller.Create(pos);
        fp1c.transform.parent = this.transform;
    }


    protected void OnTriggerStay() {
        // Once Fuse is destroyed or unset, capture stops.
        if (!Fuse) {
            return;
        }
        fp1c.DoSomeCapture(Fuse, Time.deltaTime);
    }
}
