/*
 * Draws the build stamp in small gray text near the bottom-left corner; the same static string is
 * also sent with every analytics event.
 */
using UnityEngine;

public class BuildDate : MonoBehaviour
{
    // auto-stamped
    public static string s_BuildDate = "20161026-1852";

    void OnGUI()
    {
        GUI.color = Color.gray;
        Rect r = new Rect(Screen.width*0.01f, Screen.height*0.94f, Screen.width*0.5f, Screen.height*0.05f);
        GUI.Label(r, s_BuildDate, OurStyles.LABELLJ(12));
    }
}
