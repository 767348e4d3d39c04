/*
 * Draws the power dial at HUD grid slot ij, turning its needle from zero2one, which the owner
 * sets, and labelling it underneath.
 */
using UnityEngine;

public class HUD_POWER : MonoBehaviour {
    const float minAngle = -135f;
    const float maxAngle = 135f;
    Texture2D    t2d_dial_gauge_plate;
    Texture2D    t2d_dial_gauge_needle;

    public int ij;
    public float zero2one;
    private Rect r_Gauge;
    private Rect r_Caption;

    void Start() {
        t2d_dial_gauge_plate  = Resources.Load<Texture2D>("Textures/instruments/power_plate");
        t2d_dial_gauge_needle = Resources.Load<Texture2D>("Textures/instruments/needle2c");

        r_Gauge = HUD.r_Gauge(ij);
        r_Caption = HUD.r_Caption(ij);
    }
    void OnGUI() {
        GUI.DrawTexture(r_Gauge, t2d_dial_gauge_plate);

        // zero2one 0 gives -135 degrees, 0.5 gives 0 and 1 gives 135. No clamp is applied, so
        // values outside 0 to 1 turn the needle past those stops.
        float ua = minAngle + zero2one * (maxAngle - minAngle);
        GUI.matrix = Matrix4x4.identity;
        // The rotation pivots on the gauge center and lasts only until the matrix is reset after
        // the needle is drawn.
        GUIUtility.RotateAroundPivot(ua, r_Gauge.center);
        GUI.depth--;
        GUI.DrawTexture(r_Gauge, t2d_dial_gauge_needle);
        GUI.matrix = Matrix4x4.identity;

        GUI.Label(r_Caption, "POWER", OurStyles.LABELCJ(9));
    }
}
