using UnityEngine;
using System.Collections.Generic;

/* A shared manager of levels specified by a heightmap grayscale bitmap.
 */

public class HeightMapLevelController : MonoBehaviour {
    /* Create a level from a string specifying a height map
     * bitmap texture along with the desired attributes.
     * @s          filepath portion relative to Resources/Textures/, e.g. "A"
     * @dimensions x,z are edgelen in meters, y is vertical range between 0 height and 1 white.
     * @SquareCallback Code is runnable after each square is created. It receives the level's transform and the center world coordinates of the square. (pass null if not needed)
     */
	public static HeightMapLevelController Create(string s, Vector3 dimensions, System.Action<Transform, Vector3> SquareCallback) {
        HeightMapLevelController result = new GameObject("HeightMapLevelController").AddComponent<HeightMapLevelController>();

        GameObject goGeo = new GameObject("geometry");
        goGeo.transform.parent = result.transform;
        MeshFilter mf = goGeo.AddComponent<MeshFilter>();
        MeshRenderer mr = goGeo.AddComponent<MeshRenderer>();

        // Create vertex erlator.
        Texture2D t2d = Resources.Load<Texture2D>("Textures/" + s);
        List<Vector3> lv3Vertices = new List<Vector3>();
        List<int> liTriangles = new List<int>();
        List<Vector2> lv2UVs = new List<Vector2>();
        for(int y = 0; y < t2d.height; y++) {
            for(int x = 0; x < t2d.width; x++) {
                Color c = t2d.GetPixel(x, y);
                float height = c.r;
                height = Mathf.Pow(height, 3.5f);
                float px = x - t2d.width * 0.5f;
                float pz = y - t2d.height * 0.5f;
                Vector3 corner = new Vector3(px * dimensions.x, dimensions.y * height - dimensions.y, pz * dimensions.z);
                int ixYou = lv3Vertices.Count;
                if((y % 2) == 1) {	// Odd scanlines.
                    corner.x += dimensions.x * 0.5f;
                }
                lv3Vertices.Add(corner);

                lv2UVs.Add(new Vector2((float)x / (float)t2d.width, (float)y / (float)t2d.height));

                // Make triangle indices, including upside-down ones.
                if(x > 0 && y > 0) {
                    if((y % 2) == 0) {
                        liTriangles.Add(ixYou);
                        liTriangles.Add(ixYou - t2d.width);
                        liTriangles.Add(ixYou - (t2d.width + 1));
                        liTriangles.Add(ixYou);
                        liTriangles.Add(ixYou - (t2d.width + 1));
                        liTriangles.Add(ixYou - 1);
                    } else {
                        liTriangles.Add(ixYou - 1);
                        liTriangles.Add(ixYou - t2d.width);
                        liTriangles.Add(ixYou - (t2d.width + 1));
                        liTriangles.Add(ixYou);
                        liTriangles.Add(ixYou - t2d.width);
                        liTriangles.Add(ixYou - 1);
                    }
                    if(SquareCallback != null) {
                        Vector3 center = (lv3Vertices[ixYou] + lv3Vertices[ixYou-1] + lv3Vertices[ixYou - t2d.width] + lv3Vertices[ixYou - (t2d.width + 1)]) / 4f;
                        SquareCallback(result.transform, center);
                    }
                }
            }
        }

        mf.mesh.vertices = lv3Vertices.ToArray();
        mf.mesh.triangles = liTriangles.ToArray();
        mf.mesh.uv = lv2UVs.ToArray();
        mf.mesh.RecalculateBounds();
        mf.mesh.RecalculateNormals();

        mr.material = Instantiate(Resources.Load<Material>("Textures/bevelled_tile/bevelled_tile_mtl")) as Material;
        mr.material.mainTextureScale = new Vector2(dimensions.x * t2d.width, dimensions.z * t2d.height);
        mr.material.mainTextureScale = new Vector2(t2d.width, t2d.height);
        goGeo.AddComponent<MeshCollider>();

        // Dimensions in meters must approximately line up with how t2d was created.

        return result;
    }
}
