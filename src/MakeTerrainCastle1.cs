/*
 * Builds a castle level: a grass plane, one castle of two parallel cement walls, and a row of
 * cement stacks of random height along z = 12 × scale. Positions are in cells of size scale, and
 * each cube is scaled to scale. The top cubes of the walls register ground spawn points.
 */
using UnityEngine;

public class MakeTerrainCastle1 : MonoBehaviour {

    private float scale;

    public static GameObject Create(float scale) {
        MakeTerrainCastle1 mtCastle1 = (new GameObject()).AddComponent<MakeTerrainCastle1>();
        mtCastle1.name = "MakeTerrainCastle1.Create();";
        mtCastle1.scale = scale;

        GameObject go;
        go = MakeTerrainHelpers.MakeGrassPlane(mtCastle1.transform, Vector3.zero);

        mtCastle1.MakeOneCastle(4, 4, 10, 5, 3);

        // j runs from -20 to 20, giving 41 stacks at x = -j × scale. Each stack is 1 to 3 cubes
        // tall because the integer Random.Range excludes 4, and the bottom cube is centred half a
        // cell up so it rests on y = 0.
        for (int j = -20; j <= +20; j++) {
            int h = Random.Range(1, 4);
            for (int t = 0; t < h; t++) {
                go = Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"), new Vector3(-j * mtCastle1.scale, scale * 0.5f, 12 * scale) + Vector3.up * scale * t, Quaternion.identity) as GameObject;
                go.transform.parent = mtCastle1.transform;
                go.transform.localScale = Vector3.one * mtCastle1.scale;
            }
        }

        return mtCastle1.gameObject;
    }



    /// <summary>
    /// Builds two walls w cubes long along x and y layers high, the second one (h - 1) cells
    /// further along z. With (4, 4, 10, 5, 3) the walls stand at z cells 4 and 8, span x cells 4 to
    /// 13, and use 60 cubes.
    /// </summary>
    private void MakeOneCastle(int x, int z, int w, int h, int y) {
        GameObject go;
        Vector3 basePos = new Vector3(x * scale, scale * 0.5f, z * scale);
        for (int i = 0; i < y; i++) {
            for (int j = 0; j < w; j++) {
                go = Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"), basePos + Vector3.right * scale * j + Vector3.up * scale * i, Quaternion.identity) as GameObject;
                go.transform.parent = this.transform;
                go.transform.localScale = Vector3.one * scale;
                // Only the top layer registers spawn points, each on the upper face of its cube.
                if (i == y - 1) {
                    SpawnPointTracker.AddGround(go.transform.position + Vector3.up * scale * 0.5f);
                }

                go = Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"), basePos + Vector3.forward * (h - 1) * scale + Vector3.right * scale * j + Vector3.up * scale * i, Quaternion.identity) as GameObject;
                go.transform.parent = this.transform;
                go.transform.localScale = Vector3.one * scale;
                if (i == y - 1) {
                    SpawnPointTracker.AddGround(go.transform.position + Vector3.up * scale * 0.5f);
                }

            }
        }
    }
}
