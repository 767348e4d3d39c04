/*
 * Instantiates the island prefab under a new host object at the origin. It then registers an air
 * spawn point, using the child's yaw, for each direct child whose name contains "spawn"; deeper
 * descendants are not searched.
 */
using UnityEngine;

public class MakeTerrainIslandTest1 : MonoBehaviour {

    public static MakeTerrainIslandTest1 Create() {
        MakeTerrainIslandTest1 mtIT1 = (new GameObject("MakeTerrainIslandTest1.Create();")).AddComponent<MakeTerrainIslandTest1>();
        GameObject go;
        go = Instantiate(Resources.Load<GameObject>("Prefabs/islandtest_1_prefab")) as GameObject;
        go.transform.parent = mtIT1.transform;
        go.transform.localPosition = Vector3.zero;

        // search for our spawn points now baked into this terrain
        foreach (Transform sp in go.transform) {
            if (sp.name.Contains("spawn")) {
                SpawnPointTracker.AddAir(sp.position, sp.rotation.eulerAngles.y);
            }
        }

        return mtIT1;
    }
}
