/*
 * Lays a grass plane and 11 castle spires, one for each ix from -5 to 5 spaced 12 units apart in
 * x. Each spire gets a random z row from -5 to 5 spaced 9 units apart and is sunk 0 to 11 units
 * below the origin height.
 */
using UnityEngine;

public class MakeTerrainCastle2 : MonoBehaviour {

    public static GameObject Create(float scale) {
        MakeTerrainCastle2 mtCastle2 = (new GameObject()).AddComponent<MakeTerrainCastle2>();
        mtCastle2.name = "MakeTerrainCastle2.Create();";

        GameObject go;

        go = MakeTerrainHelpers.MakeGrassPlane(mtCastle2.transform, Vector3.zero);

        for (int ix = -5; ix <= +5; ix++) {
            int iz = Random.Range(-5, 6);
            int iy = -Random.Range(0, 12);
            Vector3 pos = new Vector3(ix * 12, iy, iz * 9);
            go = Instantiate(Resources.Load<GameObject>("Models/castlespire1/castlespire1_prefab")) as GameObject;
            go.transform.parent = mtCastle2.transform;
            go.transform.localPosition = pos;

        }

        return mtCastle2.gameObject;
    }

}
