/*
 * A flagpole fills up while DoSomeCapture is called on it. Once 0.5 seconds of capture have built
 * up, it turns its flag green and stays captured.
 */
using UnityEngine;

public class Flagpole1Controller : MonoBehaviour
{
    const float CaptureTimeRequired = 0.5f;
    const float rateOfCapture = 1;
    Transform trFlag;
    float capturedAmount = 0;
    bool WeAreCaptured = false;

    public static Flagpole1Controller Create(Vector3 pos)
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/flagpole1")) as GameObject;
        go.transform.position = pos;
        Flagpole1Controller fp1c = go.AddComponent<Flagpole1Controller>();
        fp1c.trFlag = go.transform.Find("flag1");
        fp1c.trFlag.renderer.material = ColoredMaterials.Get(Color.white);

        return fp1c;
    }

    public void DoSomeCapture(GameObject Fuse, float deltaTime)
    {
        if (WeAreCaptured)
        {
            // After capture, the passed-in object is destroyed instead of adding more capture.
            Destroy(Fuse);
            return;
        }
        capturedAmount += deltaTime*rateOfCapture;
    }

    void Update()
    {
        if (WeAreCaptured) return;

        if (capturedAmount >= CaptureTimeRequired)
        {
            capturedAmount = CaptureTimeRequired;
            WeAreCaptured = true;

            trFlag.renderer.material = ColoredMaterials.Get(Color.green);
        }

        // The flag rises from 0 to 2 units; for example, 0.25 captured puts it at y=1. After
        // capture, Update returns early, so the flag stays at the top.
        trFlag.localPosition = Vector3.right*CaptureTimeRequired + Vector3.up*(2*capturedAmount/CaptureTimeRequired);
    }
}
