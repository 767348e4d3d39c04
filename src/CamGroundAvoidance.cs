/*
 * Each frame raises a value while a sphere around the camera touches any collider and lets it
 * decay back otherwise. The value is passed to a callback, which must be set through Attach.
 */
using UnityEngine;

public class CamGroundAvoidance : MonoBehaviour
{
    float upwardness;
    System.Action<float> overlapCallback;

    const float RateDeflectUpwards = 3;
    const float RateOfReturn = 1;

    public static CamGroundAvoidance Attach(GameObject camGO, System.Action<float> overlapCallback)
    {
        CamGroundAvoidance cga = camGO.AddComponent<CamGroundAvoidance>();
        cga.overlapCallback = overlapCallback;
        return cga;
    }

    void Update()
    {
        float rad = RateDeflectUpwards;
        bool overlap = Physics.CheckSphere(transform.position, rad);

        if (overlap)
        {
            upwardness += RateDeflectUpwards*Time.deltaTime;
        }
        else if (!overlap)
        {
            // This is exponential decay: 1.0 with a 0.1 s frame drops to 0.9.
            upwardness -= upwardness*Time.deltaTime*RateOfReturn;
        }

        overlapCallback(upwardness);
    }
}
