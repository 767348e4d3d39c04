/*
 * Tracks whether any finger, or the held mouse in the editor, is inside an invisible screen
 * rectangle. It keeps this frame's and last frame's state so callers can compare them, and can
 * draw a faint text label there.
 */
using UnityEngine;

public class ButtonWithoutGraphics : MonoBehaviour
{
    public Rect r_downable; // liberal
    public string label;

    // internals
    public bool fingerDown;
    public bool prevFingerDown;

    public class MicroTouch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector3 position;
    };

    // they're spread all over 3 lists, this hinders consistency
    public static MicroTouch[] GatherMicroTouches()
    {
        // The mouse counts only in the Windows and macOS editors, and only while the left button
        // is held, so builds see touches alone.
        bool UseMousePosition = false;
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetMouseButton(0))
            {
                UseMousePosition = true;
            }
        }

        int n = Input.touches.Length;
        if (UseMousePosition) n++;

        MicroTouch[] result = new MicroTouch[n];

        int j = 0;

        if (UseMousePosition)
        {
            MicroTouch m = new MicroTouch();
            // The id -99 sets the mouse apart from the touch ids.
            m.fingerId = -99;
            m.position = Input.mousePosition;
            // The phase is Began only on the frame the button goes down, and Moved on every later
            // held frame.
            m.phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : TouchPhase.Moved;
            result[j++] = m;
        }

        foreach (Touch t in Input.touches)
        {
            MicroTouch m = new MicroTouch();
            m.fingerId = t.fingerId;
            m.position = t.position;
            m.phase = t.phase;
            result[j++] = m;
        }

        return result;
    }

    void Update()
    {
        prevFingerDown = fingerDown;
        fingerDown = false;

        MicroTouch[] T = GatherMicroTouches();
        foreach (MicroTouch t in T)
        {
            // Input positions count y from the screen bottom while GUI rects count from the top,
            // so y is flipped before the test; a touch in any phase counts.
            Vector2 pointTouch = new Vector2(t.position.x, Screen.height - t.position.y);

            if (r_downable.Contains(pointTouch))
            {
                fingerDown = true;
            }
        }
    }


    void OnGUI()
    {
        if (label != null)
        {
            GUI.color = new Color(0.7f, 0.7f, 0.7f, 0.7f);
            GUI.Label(r_downable, label, OurStyles.LABELCJ(10));
        }
    }
}
