/*
 * Makes a ground slab from a cube under the given parent, with its own copy of the grass material
 * tiled 40 times each way. A zero scale means the default 300 × 1 × 300, and with a y scale of 1
 * the top face lies at the parent's y = 0.
 */
using UnityEngine;

public class MakeTerrainHelpers {

    public static GameObject MakeGrassPlane(Transform transform, Vector3 scale) {

        if (scale == Vector3.zero) {
            scale = new Vector3(300, 1, 300);
        }

        GameObject go;
        go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        go.name = "MakeTerrainHelpers.MakeGrassPlane();";

        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero + Vector3.down * 0.5f;
        go.transform.localScale = scale;
        go.renderer.material = (Material)GameObject.Instantiate(Resources.Load<Material>("Textures/ground/grass_mtl"));

        go.renderer.material.mainTextureScale = new Vector2(1, 1) * 40f;

        return go;
    }
}
