/*
 * Create stores scale, and Start builds a 21 × 21 grid of cement cubes at random heights and gives
 * the object a goal array. Landing sites are placed on cube tops by a running counter, and the
 * Fuse of each site is registered as a goal.
 */
using UnityEngine;

public class MakeTerrainCubesOriginal : MonoBehaviour {

    private float scale;

    public static GameObject Create(float scale) {
        MakeTerrainCubesOriginal mtCubesOriginal = (new GameObject()).AddComponent<MakeTerrainCubesOriginal>();
        mtCubesOriginal.name = "MakeTerrainCubesOriginal";
        mtCubesOriginal.scale = scale;

        return mtCubesOriginal.gameObject;
    }

    void Start() {
        GoalArrayController myGoalArray = this.gameObject.AddComponent<GoalArrayController>();

        int landingSiteCounter = UnityEngine.Random.Range(0, 100);

        for (int ix = -10; ix <= +10; ix++) {
            for (int iz = -10; iz <= +10; iz++) {
                float x = iz * scale;
                float y;
                float z = ix * scale;
                y = -scale * 0.5f;
                // Cube centres are drawn between 0.1 and 0.8 times scale.
                y = Random.Range(scale * 0.1f, scale * 0.8f);
                Vector3 pos = new Vector3(x, y, z);
                GameObject go;
                go = Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"), pos, Quaternion.identity) as GameObject;
                go.transform.parent = this.transform;
                go.transform.localScale = Vector3.one * scale;

                // The counter starts between 0 and 99 and gains 0 to 9 per cube (mean 4.5). Each
                // time it reaches 100 it wraps and a site is placed, so about one cube in 22 gets
                // one, roughly 20 sites over the 441 cubes.
                landingSiteCounter += Random.Range(0, 10);
                if (landingSiteCounter >= 100) {
                    landingSiteCounter -= 100;

                    LandingSiteCapturable lsc = LandingSiteCapturable.Create(pos + Vector3.up * scale * 0.5f);
                    lsc.transform.parent = go.transform;

                    myGoalArray.AddGoal(lsc.Fuse);

                }
            }
        }
    }
}
