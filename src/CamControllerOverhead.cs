/*
 * This is an extra camera overlaid on the main one, which sits directly above the moon, looking down.
 * */

using UnityEngine;

public class CamControllerOverhead : MonoBehaviour
{
    public Transform target;
    public float height;

    public bool UseFixed = true;

    //
    // called from PlayerType1Controller
    //
    public static CamControllerOverhead CreateAndAttach(Transform target, float height)
    {
        GameObject go = new GameObject("CamControllerOverhead");
        CamControllerOverhead cco = go.AddComponent<CamControllerOverhead>();
        cco.height = height;
        cco.target = target;
        Camera theCam = go.AddComponent<Camera>();

        theCam.depth = 1;

        //
        // do something sensible with the viewport
        // we want it to be as close to square as possible, without exceeding the smallest dimension.
        // the smallest dimension will be a fixed-valued rect on screen required for legibility purposes
        // the largest is going to be considerably bigger (even taken in proportional terms)
        // therefore, try specifying "cleverly". but keep in mind the attached game object is typically scaled 
        // more or less;
        // 
        // we should *NORMALLY* only worry about whether the camera is short or tall;
        // 
        // e.g. position the large dimension to maintain a square aspect.
        //
        float dfLargerWithCleverDefinition = 0.12f;
        float dfSmallerWithForcedSmallDefinition = dfLargerWithCleverDefinition*Screen.width/Screen.height;

        theCam.rect = new Rect
            (1 - dfLargerWithCleverDefinition, 1 - dfSmallerWithForcedSmallDefinition,
             dfLargerWithCleverDefinition, dfSmallerWithForcedSmallDefinition);


        cco.UpdateFractionally(1f);

        return (cco);
    }

    void UpdateFractionally(float t)
    {
        Vector3 targetPosition = target.position + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, targetPosition, t);
        transform.rotation = target.rotation * Quaternion.Euler(90,0,0);
    }

    void MyUpdate()
    {
        UpdateFractionally(2 * Time.deltaTime);
    }

    void Update()
    {
        if (!UseFixed) MyUpdate();
    }

    void FixedUpdate()
    {
        if (UseFixed) MyUpdate();
    }
}
