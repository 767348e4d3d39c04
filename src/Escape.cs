/*
 * Gives a scene a back or pause control. With NeedConfirmation set, Escape or the corner button
 * pauses by zeroing Time.timeScale, and a second step confirms leaving; otherwise they leave at
 * once. Throughout this class a timeScale of 0 means the confirm state.
 */
using UnityEngine;

public class Escape : MonoBehaviour
{
    // Public
    public static string WhereTo = null;
    public static bool NeedConfirmation;

    // Cinternal
    Rect r;

    /// <summary>
    /// Resets timeScale because it is global and would otherwise carry the pause into the next
    /// scene.
    /// </summary>
    void DoEscape()
    {
        if (WhereTo == null) WhereTo = "mainmenu";
        Application.LoadLevel(WhereTo);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Resets the shared statics, so other code must set WhereTo or NeedConfirmation after this
    /// runs.
    /// </summary>
    void Awake()
    {
        NeedConfirmation = true; // ? true - doublecheck restarting until confirmed
        WhereTo = null; // meaning "mainmenu"
        r = new Rect(Screen.width*0.01f, Screen.height*0.01f, Screen.width*0.2f, Screen.height*0.08f);
        Time.timeScale = 1;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // NeedConfirmation ? "toggle pause junk" : "instantly quit"
            if (NeedConfirmation)
            {
                Time.timeScale = (Time.timeScale == 0) ? 1 : 0;
            }
            else
            {
                DoEscape();
            }
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            if (Time.timeScale == 0)
            {
                DoEscape();
            }
        }

        // A click outside the button cancels the pause, while clicks inside are left for the
        // Confirm button.
        if (Time.timeScale == 0 && Input.GetMouseButtonDown(0))
        {
            if (!r.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y)))
            {
                Time.timeScale = 1;
            }
        }
    }

    void OnGUI()
    {
        const int o = 14;
        if (Time.timeScale == 0)
        {
            GUI.color = Color.red;
            if (GUI.Button(r, "Confirm?", OurStyles.BUTTONBASE(o)))
            {
                DoEscape();
            }
        }
        else
        {
            // Makes the button square by using the rect's height for both sides.
            Rect r0 = r;
            r0.width = r0.height;
            if (GUI.Button(r0, NeedConfirmation ? LAZY.t2d_pause_icon : LAZY.t2d_back_arrow, OurStyles.BUTTONBASE(o)))
            {
                if (NeedConfirmation)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    DoEscape();
                }
            }
        }
    }
}
