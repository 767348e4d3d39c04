/*
 * Draws the vertical speed dial at HUD grid slot ij. The needle follows one2one, a signed value
 * where 0 means no climb or sink and ±1 is full scale.
 */
using UnityEngine;

/* Utilities for drawing the 2d HUD.
 */

public class HUD_VSI : MonoBehaviour {
    const float minAngle = -135f;
    const float maxAngle = 135f;
    Texture2D t2d_dial_gauge_plate;
    Texture2D t2d_dial_gauge_needle;

    public int ij;
    public float one2one;
    private Rect r_Gauge;
    private Rect r_Caption;

    void Start() {
        t2d_dial_gauge_plate  = Resources.Load<Texture2D>("Textures/instruments/vsi_plate");
        t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");


        r_Gauge = HUD.r_Gauge(ij);
        r_Caption = HUD.r_Caption(ij);
    }
    void OnGUI() {
        GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);

        // Dial.
        float ua = one2one * (maxAngle - minAngle) * 0.5f;
        // one2one maps linearly to ±135 degrees: 0.5 gives 0.5 × 270 × 0.5 = 67.5. Anything beyond
        // ±1 is held at the stops.
        if(ua < minAngle) { ua = minAngle; }
        if(ua > maxAngle) { ua = maxAngle; }
        // Offsets the whole sweep by -90 degrees, so zero rate draws at -90, full climb at 45 and
        // full sink at -225.
        ua -= 90f;

        GUI.matrix = Matrix4x4.identity;
        GUIUtility.RotateAroundPivot(ua, r_Gauge.center);
        GUI.depth--;
        GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
        GUI.matrix = Matrix4x4.identity;

        // Label at bottom.
        GUI.Label(r_Caption, "V.S.I.", OurStyles.LABELCJ(9));
    }
}
