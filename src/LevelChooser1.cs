/*
 * Shows the level menu and starts a level by assigning Game1.theLevel, either from an OnGUI button
 * or from the Return and T keys. Update notices a non-null level, logs its name and removes this
 * component. Some choices attach extra pieces: a waypoint mission, the ocean player interface, or
 * PossiblyCreateStuff as the height map callback that scatters helipads and trees.
 */
using UnityEngine;

public class LevelChooser1 : MonoBehaviour {

    /// <summary>
    /// Fills a grid column by column with five rows per column. For example, n = 7 gives cx = 1 and
    /// ry = 2, so the rect starts at 34% of the screen width and 46% of the height and is 32% by
    /// 11% in size.
    /// </summary>
    private Rect BR(int n) {
        int cols = 5;
        int cx = n / cols;
        int ry = n % cols;

        return new Rect(
            Screen.width * 0.01f + Screen.width * 0.33f * cx,
            Screen.height * 0.20f + Screen.height * 0.13f * ry,
            Screen.width * 0.32f,
            Screen.height * 0.11f
        );
    }

    /// <summary>
    /// Draws an empty button and paints its own icon and label over it, then returns whether the
    /// button was clicked in this GUI pass.
    /// </summary>
    private bool MyButton(Rect r0, string s, Texture2D icon) {
        int fs = 12;

        bool b = GUI.Button(r0, string.Empty);

        Rect r = r0;

        if (icon != null) {
            // The icon is as wide as the button is tall; it is moved in by 5% of that height and
            // made 10% shorter.
            Rect s1 = r0;
            s1.width = s1.height;
            float i = s1.height * 0.05f;
            s1.x += i;
            s1.y += i;
            s1.height -= i * 2;

            GUI.DrawTexture(s1, icon);

            // The label starts past the icon by the button height plus 1% of the screen width and
            // loses the same amount of width, so it still ends at the button's right edge.
            float i0 = r0.height + Screen.width * 0.01f;
            r.x += i0;
            r.width -= i0;
        }

        GUI.Label(r, s, OurStyles.LABELCJ(fs));

        return b;
    }
    private bool MyButton(Rect r, string s) {
        return MyButton(r, s, null);
    }

    public void DoTutorial() {
        AppEventLogger.SendAppEventGeneric("LevelChooser1:DoTutorial");
        Game1.theLevel = MakeTutorial1Level.Create();
    }
    public void DoTrimeshTesting() {
        AppEventLogger.SendAppEventGeneric("LevelChooser1:DoTrimeshTesting");
        // The same 50 is passed on below as the interface's look-ahead bias.
        Game1.theLevel = MakeTerrainLowPolyOcean.Create(50, 5).gameObject;
        LowPolyOceanPlayerInterface.Attach(Game1.theLevel, 50);
    }

    public void DoIslandTest1() {
        AppEventLogger.SendAppEventGeneric("LevelChooser1:DoIslandTest1");

        Game1.theLevel = MakeTerrainIslandTest1.Create().gameObject;
    }

    public void DoGroomingBacklog() {
        AppEventLogger.SendAppEventGeneric("LevelChooser1:DoGroomingBacklog");

        Game1.theLevel = Instantiate(Resources.Load<GameObject>("Prefabs/20160621_grooming_the_backlog_1_prefab")) as GameObject;
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Return)) {
            DoTutorial();
        }
        if (Input.GetKeyDown(KeyCode.T)) {
            DoTrimeshTesting();
        }

        // Every way of choosing ends here: only this component is destroyed, not its GameObject,
        // and that stops both the menu and the key shortcuts.
        if (Game1.theLevel != null) {
            AppEventLogger.SendAppEventGeneric("LevelChooser1:Starting:" + Game1.theLevel.name);
            Destroy(this);
        }
    }

    /// <summary>
    /// The support cube is centred 0.3 above pos and is 1.4 tall, so its top is at pos.y + 1.0,
    /// which is the height where the helipad prefab is placed.
    /// </summary>
    private void CreateHelipad(Transform parent, Vector3 pos) {
        GameObject go;
        go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.transform.position = pos + Vector3.up * 0.3f;
        // Support Base
        go.transform.localScale = new Vector3(1f, 1.4f, 1f);
        go.transform.parent = parent;

        go = Instantiate(Resources.Load<GameObject>("Prefabs/helipad1")) as GameObject;
        go.transform.position = pos + Vector3.up * 1.0f;
        go.transform.parent = parent;
    }
    /// <summary>
    /// Cached so the tree model is loaded once and reused for every later tree.
    /// </summary>
    private GameObject Tree1Resource = null;
    private void CreateTree1(Transform parent, Vector3 pos) {
        if (Tree1Resource == null) {
            Tree1Resource = Resources.Load<GameObject>("Models/tree1/tree1");
        }
        GameObject go;
        go = Instantiate(Tree1Resource) as GameObject;
        go.AddComponent<MeshCollider>();
        // Sunk 0.1 below pos, presumably so the trunk base doesn't float on uneven ground.
        go.transform.position = pos + Vector3.down * 0.1f;
        go.transform.parent = parent;

    }


    private float helipadChance = 0.05f;
    private float tree1Chance = 0.12f;

    /// <summary>
    /// Places at most one object per call: a helipad with chance 0.05, otherwise a tree with chance
    /// 0.12, which is about 0.95 × 0.12 ≈ 0.114 overall.
    /// </summary>
    private void PossiblyCreateStuff(Transform parent, Vector3 pos) {
        if (UnityEngine.Random.Range(0f, 1f) < helipadChance) {
            CreateHelipad(parent, pos);
        } else if (UnityEngine.Random.Range(0f, 1f) < tree1Chance) {
            CreateTree1(parent, pos);
        }
    }

    private void OnGUI() {
        Rect r0 = new Rect(
            Screen.width * 0.20f,
            Screen.height * 0.10f,
            Screen.width *  0.60f,
            Screen.height * 0.10f
            );

        GUI.Label(r0, "Choose a level type:", OurStyles.LABELCJ(14));

        // The i++ in each call advances one grid slot per button, so reordering the buttons
        // reorders the grid.
        int i = 0;

        if (MyButton(BR(i++), "Tutorial: Thruster")) {
            DoTutorial();
        }

        if (GUI.Button(BR(i++), "Original Cubes (with helipads)", OurStyles.BUTTONBASE(12))) {
            Game1.theLevel = MakeTerrainCubesOriginal.Create(10.0f);
        }
        if (GUI.Button(BR(i++), "Fractal Cubes", OurStyles.BUTTONBASE(12))) {
            Game1.theLevel = MakeTerrainCubesFractal.Create(10.0f);
        }
        if (GUI.Button(BR(i++), "Castle One: Blocks", OurStyles.BUTTONBASE(12))) {
            Game1.theLevel = MakeTerrainCastle1.Create(10.0f);
        }
        if (GUI.Button(BR(i++), "Castle Two: Towers", OurStyles.BUTTONBASE(12))) {
            Game1.theLevel = MakeTerrainCastle2.Create(10.0f);
        }
        if (GUI.Button(BR(i++), "Craters1", OurStyles.BUTTONBASE(12))) {
            Game1.theLevel = MakeTerrainCraters1.Create(10.0f);
        }
        // Builds the same crater terrain, then adds a mission object that is given seven waypoints
        // in order.
        if (GUI.Button(BR(i++), "Craters1 (with Corner Waypoints)", OurStyles.BUTTONBASE(12))) {
            Game1.theLevel = MakeTerrainCraters1.Create(10.0f);
            MissionPointToPoint mpx = (new GameObject("MissionPointToPoint")).AddComponent<MissionPointToPoint>();
            mpx.AddWaypoint(new Vector3(20, 10, 30));
            mpx.AddWaypoint(new Vector3(0, 20, 60));
            mpx.AddWaypoint(new Vector3(-40, 30, 90));
            mpx.AddWaypoint(new Vector3(90, 10, 90));
            mpx.AddWaypoint(new Vector3(90, 20, -90));
            mpx.AddWaypoint(new Vector3(-90, 30, -90));
            mpx.AddWaypoint(new Vector3(-90, 10, 90));
        }
        if (GUI.Button(BR(i++), "Height Map", OurStyles.BUTTONBASE(12))) {
            Vector3 scale = new Vector3(4f, 75f, 4f);
            // PossiblyCreateStuff is handed over as the callback that receives a parent transform
            // and a position.
            Game1.theLevel = HeightMapLevelController.Create("heightmaps/heightmap_002",
                scale,
                PossiblyCreateStuff).gameObject;
        }
        if (GUI.Button(BR(i++), "T)rimesh Lowpoly Ocean", OurStyles.BUTTONBASE(12))) {
            DoTrimeshTesting();
        }
        if (GUI.Button(BR(i++), "Island Test #1", OurStyles.BUTTONBASE(12))) {
            DoIslandTest1();
        }

        if (GUI.Button(BR(i++), "Grooming Backlog", OurStyles.BUTTONBASE(12))) {
            DoGroomingBacklog();
        }
    }

}
