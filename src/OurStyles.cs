/*
 * The game's GUI styles: CJ a centred label, LJ a left-aligned label, BUTTONBASE a button. The
 * size is the text size on a 480-pixel-high screen and grows with the screen.
 */
using UnityEngine;

public class OurStyles
{
    static GUIStyle Style(int size, TextAnchor alignment)
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = Mathf.RoundToInt(size * Screen.height / 480f);
        style.alignment = alignment;
        style.wordWrap = true;
        return style;
    }

    public static GUIStyle LABELCJ()
    {
        return LABELCJ(16);
    }

    public static GUIStyle LABELCJ(int size)
    {
        return Style(size, TextAnchor.MiddleCenter);
    }

    public static GUIStyle LABELLJ(int size)
    {
        return Style(size, TextAnchor.MiddleLeft);
    }

    public static GUIStyle BUTTONBASE()
    {
        return BUTTONBASE(14);
    }

    public static GUIStyle BUTTONBASE(int size)
    {
        return Style(size, TextAnchor.MiddleCenter);
    }
}
