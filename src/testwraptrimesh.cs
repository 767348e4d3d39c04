/*
 * A test scene for the wrapping low-poly ocean. A top-down camera watches a
 * MakeTerrainLowPolyOcean sheet that follows mouse or touch presses. On-screen buttons cycle size
 * and edge-length presets, show or hide the far planes and toggle sharp faces. The settings live
 * in statics, so they survive the scene reload that a preset change triggers.
 */
using UnityEngine;

public class testwraptrimesh : MonoBehaviour
{
    static bool FarPlanesVisible = true;
    /// <summary>
    /// Pairs of size and edge length, nine presets in all, read using ComboStride.
    /// </summary>
    float[] SetupCombinations = new float[] {25,1, 50,0.5f, 75,0.33333f, 100,0.25f,  25,2,25,4,  50,1,50,2,  100,1};
    const int ComboStride = 2;
    static int ComboNo = 0;
    MakeTerrainLowPolyOcean mtlpo;

    static bool DisplaySharpFaces;

    // Use this for initialization
    void Start ()
    {
        gameObject.AddComponent<Escape>();
        Camera.main.transform.localRotation = Quaternion.Euler(90,0,0);
        Camera.main.transform.position = Vector3.up * 35;

        mtlpo = MakeTerrainLowPolyOcean.Create(
            (int)SetupCombinations[(ComboNo*ComboStride)+0],
            SetupCombinations[(ComboNo*ComboStride)+1]);


    }
	
	// Update is called once per frame
	void Update ()
    {
        // Far plane visibility is reapplied every frame, so a toggle shows on the next frame.
        foreach (Transform t in mtlpo.transform)
        {
            if (t.name == "FarPlane")
            {
                t.renderer.enabled = FarPlanesVisible;
            }
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            FarPlanesVisible = !FarPlanesVisible;
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            DisplaySharpFaces = !DisplaySharpFaces;
        }

        if (Input.GetMouseButton(0))
        {
            // Presses in the bottom tenth of the screen, where the buttons sit, do not move the
            // sheet; mousePosition counts y from the bottom.
            if (Input.mousePosition.y >= 0.1f * Screen.height)
            {
                // The pointer ray is cast onto the y=0 plane, and the sheet is placed where it
                // hits.
                Plane plane = new Plane(Vector3.up, Vector3.zero);
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
     
                float dist;
                if (plane.Raycast(ray, out dist))
                {
                    mtlpo.transform.position = ray.GetPoint(dist);
                }
            }
        }

        // The flag is copied to the ocean before MyUpdate, which this scene calls each frame.
        mtlpo.DisplaySharpFaces = DisplaySharpFaces;
        mtlpo.MyUpdate();
    }

    void OnGUI()
    {
        Rect rText = new Rect(Screen.width*0.49f, Screen.height*0.01f, Screen.width*0.5f, Screen.height*0.05f);
        GUI.color = Color.black;
        GUI.Label(rText, "Touch to move wrapping water sheet", OurStyles.LABELLJ(12));
        GUI.color = Color.white;

        int reduxFactor = 10;
        Rect rChangeSettings = new Rect(Screen.width*0.53f, Screen.height*0.89f, Screen.width*0.46f, Screen.height*0.1f);
        if ( GUI.Button(
                    rChangeSettings,
                    string.Format("Preset #{0}:\nSize {1}, Edgelen {2}",
                                  ComboNo,
                                  SetupCombinations[(ComboNo*ComboStride)+0],
                                  SetupCombinations[(ComboNo*ComboStride)+1]),
                    OurStyles.BUTTONBASE(reduxFactor)
                ) )
        {
            // Wraps to preset 0 after the last one, then reloads this scene so that Start rebuilds
            // the sheet with the new pair.
            ComboNo++;
            if (ComboNo >= SetupCombinations.Length/ComboStride)
            {
                ComboNo = 0;
            }
            Application.LoadLevel(Application.loadedLevel);
        }

        Rect rFarPlaneToggle = new Rect(Screen.width*0.01f, Screen.height*0.89f, Screen.width*0.25f, Screen.height*0.1f);
        if ( GUI.Button(
                    rFarPlaneToggle,
                    string.Format("Far Planes: {0}", FarPlanesVisible ? "YES" : "NO"),
                    OurStyles.BUTTONBASE(reduxFactor)
                ) )
        {
            FarPlanesVisible = !FarPlanesVisible;
        }

        Rect rSharpFaces = new Rect(Screen.width*0.27f, Screen.height*0.89f, Screen.width*0.25f, Screen.height*0.1f);
        // The label reads the ocean's copy, which is set in the last Update, so it can lag the
        // static by one frame.
        if ( GUI.Button(
                    rSharpFaces,
                    string.Format("Sharp Edge: {0}", mtlpo.DisplaySharpFaces ? "YES" : "NO"),
                    OurStyles.BUTTONBASE(reduxFactor)
                ) )
        {
            DisplaySharpFaces = !DisplaySharpFaces;
        }
    }
}
