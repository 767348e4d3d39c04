/*
 * Builds a 21 × 21 grid of plane primitives spaced by scale, all sharing one material copy. About
 * one plane in four gets a crater, and an air spawn point is registered 10 units above each
 * crater. CraterFactory is reset before anything is created.
 */
using UnityEngine;

public class MakeTerrainCraters1 : MonoBehaviour {

    public static GameObject Create(float scale) {
        GameObject go;

        GameObject mtc1go = new GameObject("MakeTerrainCraters1");

        CraterFactory.Reset();

        
        // A copy is taken so that the tenfold texture tiling applies only to these planes and not
        // to CraterFactory's material.
        Material mat = (Material)Instantiate(CraterFactory.moontex1_mtl1);
            mat.mainTextureScale *= 10;

        for (int x = -10; x <= 10; x++) {
            for (int z = -10; z <= 10; z++) {
                Vector3 pos = new Vector3(x, 0, z) * scale;
                go = GameObject.CreatePrimitive(PrimitiveType.Plane);
                go.transform.position = pos;

                go.renderer.material = mat;

                go.transform.parent = mtc1go.transform;

                // The integer Random.Range(0, 4) gives a 1 in 4 chance. The crater is scaled 0.6
                // to 1, shifted up to 3 units in x and z, and parented to its plane.
                if (Random.Range(0, 4) == 0) {
                    GameObject cr1 = CraterFactory.Create(Vector3.one * Random.Range(0.6f, 1f));
                    cr1.AddComponent<MeshCollider>();
                    cr1.transform.position = pos + new Vector3(Random.Range(-3f, 3f), 0f, Random.Range(-3f, 3f));
                    cr1.transform.parent = go.transform;

                    SpawnPointTracker.AddAir(cr1.transform.position + Vector3.up * 10);
                }
            }
        }

        return mtc1go;
    }


}
