/*
 * Lets arrow-style keys drive a VAButton in place of touch. Each frame it disables the button's
 * own Update and writes fingerDown and output directly, easing each axis toward the held direction
 * at swingRates per second and back toward zero when released. output and outputRaw are kept the
 * same so readers of either see the keyboard value.
 */
using UnityEngine;

public class KeyboardJam1 : MonoBehaviour {
    public VAButton vabToJam;
    public Vector2 swingRates;
    public KeyCode keycode_up;      // KeyCode.UpArrow
    public KeyCode keycode_down;    // KeyCode.DownArrow
    public KeyCode keycode_left;    // KeyCode.LeftArrow
    public KeyCode keycode_right;   // KeyCode.RightArrow
    public string labelText;

    void Awake() {
        // At rate 2 an axis goes from 0 to full deflection in half a second, and returns at the
        // same rate.
        swingRates = new Vector2(2f, 2f);
    }
    void Update() {
        // Disabling the VAButton keeps its own update from overwriting the values written here;
        // fingerDown is cleared each frame and set again only while a key is held.
        vabToJam.enabled = false;
        vabToJam.fingerDown = false;
        if(Input.GetKey(keycode_left)) {
            vabToJam.fingerDown = true;
            // Only when already leaning left does the axis snap to -0.5; from 0 or a positive
            // value it starts moving from there. At 60 fps from -0.1 the result is -0.5 and then
            // about -0.533.
            if(vabToJam.output.x < 0f && vabToJam.output.x > -0.5f) { vabToJam.output.x = -0.5f; }  // Jump to threshold sprite.
            vabToJam.output.x -= swingRates.x * Time.deltaTime;
            if(vabToJam.output.x < -1f) { vabToJam.output.x = -1f; }
        } else if(Input.GetKey(keycode_right)) {
            vabToJam.fingerDown = true;
            if(vabToJam.output.x > 0f && vabToJam.output.x < 0.5f) { vabToJam.output.x = 0.5f; }  // Jump to threshhold sprite.
            vabToJam.output.x += swingRates.x * Time.deltaTime;
            if(vabToJam.output.x > 1f) { vabToJam.output.x = 1f; }
        } else {
            // With no horizontal key held, the axis moves back toward 0 and is clamped so it stops
            // at 0 instead of overshooting.
            if(vabToJam.output.x < 0f) {
                vabToJam.output.x += swingRates.x * Time.deltaTime;
                if(vabToJam.output.x > 0f) { vabToJam.output.x = 0f; }
            }
            if(vabToJam.output.x > 0f) {
                vabToJam.output.x -= swingRates.x * Time.deltaTime;
                if(vabToJam.output.x < 0f) { vabToJam.output.x = 0f; }
            }
        }
        // The vertical axis has no snap to 0.5, and down wins when up and down are both held.
        if(Input.GetKey(keycode_down)) {
            vabToJam.fingerDown = true;
            vabToJam.output.y -= swingRates.y * Time.deltaTime;
            if(vabToJam.output.y < -1f) { vabToJam.output.y = -1f; }
        } else if(Input.GetKey(keycode_up)) {
            vabToJam.fingerDown = true;
            vabToJam.output.y += swingRates.y * Time.deltaTime;
            if(vabToJam.output.y > 1f) { vabToJam.output.y = 1f; }
        } else {
            if(vabToJam.output.y < 0f) {
                vabToJam.output.y += swingRates.y * Time.deltaTime;
                if(vabToJam.output.y > 0f) { vabToJam.output.y = 0f; }
            }
            if(vabToJam.output.y > 0f) {
                vabToJam.output.y -= swingRates.y * Time.deltaTime;
                if(vabToJam.output.y < 0f) { vabToJam.output.y = 0f; }
            }
        }
        // outputRaw gets the same keyboard-driven value, so code reading either field sees the
        // same thing.
        vabToJam.outputRaw = vabToJam.output;
    }
    void OnGUI() {
        GUI.color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
        // The hint text is drawn over the VAButton's touch area in translucent gray.
        GUI.Label(vabToJam.r_downable, labelText, OurStyles.LABELCJ(14));
    }
}
