/*
 * Maps on-screen touch areas to game controls: a virtual analog stick on the left for movement and
 * two square buttons near the lower right for jump and fire. Start attaches the three button
 * components to this GameObject, and the caller polls UpdateAdditively each frame to merge their
 * state into its own input values.
 */
using UnityEngine;

public class Game2TouchInput : MonoBehaviour {
    VAButton vab_move;	// All movements.
    ButtonWithoutGraphics bwg_jump;
    ButtonWithoutGraphics bwg_fire;

    void Start () {
        vab_move = gameObject.AddComponent<VAButton>();
        vab_move.doNormalize = true;
        vab_move.doClamp = true;
        // The stick's touch area spans the left 40% of the screen width and the half of the height
        // that starts at mid-height.
        vab_move.r_downable = new Rect(Screen.width * 0f, Screen.height * 0.5f, Screen.width * 0.4f, Screen.height * 0.5f);
        vab_move.label = "move";

        // Button sizes scale with screen width; on a 1000-pixel-wide screen ssmall is 250 and sbig
        // 375, which puts jump at x 615 and fire at x 740, with fire raised higher.
        float ssmall = Screen.width * 0.25f;
        float sbig = ssmall * 1.5f;

        bwg_jump = gameObject.AddComponent<ButtonWithoutGraphics>();
        bwg_jump.r_downable = new Rect(Screen.width * 0.99f - sbig, Screen.height * 0.99f - ssmall, ssmall, ssmall);
        bwg_jump.label = "jump";

        bwg_fire = gameObject.AddComponent<ButtonWithoutGraphics>();
        bwg_fire.r_downable = new Rect(Screen.width * 0.99f - ssmall, Screen.height * 0.99f - sbig, ssmall, ssmall);
        bwg_fire.label = "fire";
    }
    /// <summary>
    /// Adds to the values passed in rather than replacing them, so the caller can merge these
    /// controls with other input. Jump and fire are only ever set to true here, never cleared.
    /// </summary>
    public void UpdateAdditively(ref float xaxis, ref float yaxis, ref bool jump, ref bool fire) {
        if(vab_move != null && vab_move.fingerDown) {
            xaxis += vab_move.output.x;
            yaxis += vab_move.output.y;
        }
        // Fires only on the press edge: fingerDown must be set while prevFingerDown is not, so
        // holding a button does not repeat the action.
        if(bwg_jump != null && bwg_jump.fingerDown && ! bwg_jump.prevFingerDown) { jump = true; }
        if(bwg_fire != null && bwg_fire.fingerDown && ! bwg_fire.prevFingerDown) { fire = true; }
    }
}
