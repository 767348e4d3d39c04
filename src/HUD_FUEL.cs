/*
 * Draws the fuel dial at HUD grid slot ij with a low-fuel warning light. The owner sets zero2one
 * between 0 and 1; Start loads the textures and fixes the layout, and OnGUI draws the light, the
 * plate, the rotated needle and the caption in that order.
 */
using UnityEngine;

/* Utilities for drawing the 2d HUD.
 */

public class HUD_FUEL : MonoBehaviour {
    const float minAngle = -135f;
    const float maxAngle = 135f;
    Texture2D    t2d_dial_gauge_plate;
    Texture2D    t2d_dial_gauge_needle;
    Texture2D    t2d_low_fuel_light;

    public int ij;
    public float zero2one;
    private Rect r_Gauge;
    private Rect r_Caption;

    void Start() {
        t2d_dial_gauge_plate  = Resources.Load<Texture2D>("Textures/instruments/fuel_plate");
        t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");
        t2d_low_fuel_light    = Resources.Load<Texture2D>("Textures/instruments/low_fuel_light");


        r_Gauge = HUD.r_Gauge(ij);
        r_Caption = HUD.r_Caption(ij);
    }
    void OnGUI() {
        bool flashing = true;

        // Below 0.33 the light shows steadily in yellow; below 0.1666 it turns red and blinks, lit
        // during the second half of each third of a second.
        if(zero2one < 0.33f) {
            GUI.color = Color.yellow;
            if(zero2one < 0.1666f) {
                GUI.color = Color.red;
                flashing = (3f * Time.time - Mathf.Floor(3f * Time.time)) > 0.5f;
            }
            if(flashing) {
                GUI.DrawTexture(r_Gauge, t2d_low_fuel_light);
            }
        }

        GUI.color = Color.white;
        GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);

        // Dial.
        float ua = minAngle + zero2one * (maxAngle - minAngle);
        // Unlike the power and temperature gauges, the angle is clamped, so values outside 0 to 1
        // pin the needle at its stops.
        if(ua < minAngle) { ua = minAngle; }
        if(ua > maxAngle) { ua = maxAngle; }
        // Shifts every needle angle 45 degrees counterclockwise: empty ends at -180, half at -45
        // and full at 90.
        ua -= 45f;
        // The matrix is reset before rotating so this gauge does not stack its rotation on
        // whatever an earlier OnGUI left behind, and reset again afterwards so the caption is
        // drawn upright.
        GUI.matrix = Matrix4x4.identity;
        GUIUtility.RotateAroundPivot(ua, r_Gauge.center);
        GUI.depth--;   // Because we want the needle in front of the face.
        GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
        GUI.matrix = Matrix4x4.identity;

        // Label underneath.
        GUI.Label(r_Caption, "FUEL", OurStyles.LABELCJ(9));
    }
}
