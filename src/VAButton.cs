/*
 * Analog touch pad. A touch that begins inside r_downable is followed while it is held: outputRaw
 * is its offset from where it went down (y up), 1 being half the pad's shorter side, and output
 * is that clamped per axis (doClamp) and cut to length 1 (doNormalize). The label is drawn as the
 * plain button draws it.
 */
using UnityEngine;

public class VAButton : ButtonWithoutGraphics
{
    public bool doClamp;
    public bool doNormalize;
    public Vector2 output;
    public Vector2 outputRaw;

    int fingerId;
    Vector2 downAt;

    void Update()
    {
        bool held = false;
        foreach (global::MicroTouch t in global::MicroTouch.GatherMicroTouches())
        {
            Vector2 p = new Vector2(t.position.x, Screen.height - t.position.y);
            if (t.phase == TouchPhase.Began && !fingerDown && r_downable.Contains(p))
            {
                fingerDown = true;
                fingerId = t.fingerId;
                downAt = p;
            }
            if (fingerDown && t.fingerId == fingerId && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
            {
                held = true;
                outputRaw = new Vector2(p.x - downAt.x, downAt.y - p.y) / (0.5f * Mathf.Min(r_downable.width, r_downable.height));
            }
        }
        if (!held)
        {
            fingerDown = false;
            outputRaw = Vector2.zero;
        }
        output = outputRaw;
        if (doClamp)
        {
            output = new Vector2(Mathf.Clamp(output.x, -1, 1), Mathf.Clamp(output.y, -1, 1));
        }
        if (doNormalize && output.magnitude > 1)
        {
            output = output.normalized;
        }
    }
}
