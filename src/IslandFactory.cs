/*
 * Builds one tile of an island mesh from a grayscale heightmap split into a square grid of count
 * tiles, tile n being chosen by row and column. Each bright enough pixel becomes a separate flat
 * square of side edgelen raised by the pixel's red value, which gives a stepped, terraced surface.
 * The GameObject is returned unparented at the origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandFactory {
    public static GameObject Create(Texture2D t2d, int n, int count, float edgelen) {
        // count is treated as the square of the grid edge, truncated: count 9 gives 3, and so does
        // count 10.
        int edgecount = (int)Mathf.Sqrt(count);
        // Integer math from left to right: with edgecount 3 and a 300-pixel-wide texture, n 4
        // gives column 1 and startx 100.
        int startx = n % edgecount * t2d.width / edgecount;
        // Tiles are numbered from the top row of the image, and the read moves downward from there
        // because texture y 0 is the bottom row.
        int starty = t2d.height - 1 - n / edgecount * t2d.height / edgecount;
        int pieceW = t2d.width / edgecount;
        int pieceH = t2d.height / edgecount;

        GameObject result = new GameObject("IslandFactory.Create();");
        MeshFilter mf = result.AddComponent<MeshFilter>();
        MeshRenderer mr = result.AddComponent<MeshRenderer>();
        Mesh mesh = mf.mesh;

        float height = 10f;
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        for(int j = 0; j < pieceH; j++) {
            for(int i = 0; i < pieceW; i++) {
                int x = startx + i;
                int y = starty - j;
                float h = height * t2d.GetPixel(x,y).r;
                // Pixels with red below 0.001 are left as holes, so dark areas become water
                // between islands.
                if(h < 0.01f) { continue; }
                // Lowers every square by 1 unit before scaling, so red 0.1 sits at height 0 and
                // red 1 at 9 times edgelen.
                h -= 1f;
                // Each pixel gets its own four vertices with none shared, so neighbouring squares
                // at different heights stay separate steps with no slopes joining them.
                Vector3 center = new Vector3(i - pieceW * 0.5f, h, j - pieceH * 0.5f) * edgelen;
                int ixYou = vertices.Count;
                vertices.Add(center);
                vertices.Add(center + Vector3.right * edgelen);
                vertices.Add(center + Vector3.forward * edgelen);
                vertices.Add(center + Vector3.right * edgelen + Vector3.forward * edgelen);
                triangles.Add(ixYou);
                triangles.Add(ixYou+2);
                triangles.Add(ixYou+1);
                triangles.Add(ixYou+2);
                triangles.Add(ixYou+3);
                triangles.Add(ixYou+1);
            }
        }
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        // UVs are all zero; the array only has to match the vertex count for the mesh to accept
        // it.
        mesh.uv = new Vector2[vertices.Count];
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        // Reading mr.material gives this renderer its own material instance, so the brown color
        // does not change other objects.
        mr.material.color = new Color(0.4f, 0.2f, 0.1f);

        return result;
    }
}
