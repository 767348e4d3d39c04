/*
 * Builds a procedural crater mesh as rings of vertices around a center point. It renders the mesh
 * with a moon material that is loaded once and cached until Reset clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CraterFactory
{
    static Material _moontex1_mtl1;
    public static Material moontex1_mtl1
    {
        get
        {
            if (_moontex1_mtl1 == null)
            {
                _moontex1_mtl1 = Object.Instantiate(Resources.Load<Material>("Textures/moon/moontex1_mtl")) as Material;
                _moontex1_mtl1.mainTextureScale = Vector2.one*0.1f;
            }
            return _moontex1_mtl1;
        }
    }

    // called when entering scene; so dodgy resources can be garbage collected.
    public static void Reset()
    {
        _moontex1_mtl1 = null;
    }

    public static GameObject Create(Vector3 scale)
    {
        float depth = 0.5f;
        // Pairs of ring radius and relative height: the rim peaks at radius 2.6, and the outer
        // ring dips slightly below the flat center.
        float[] r_h = new float[] {2,0.2f, 2.4f,0.5f, 2.6f,1, 2.8f,0.5f, 3.2f,0.2f, 4,-0.1f};


        GameObject go = new GameObject("CraterFactory.Create();");

        List<Vector3> v = new List<Vector3>();
        List<int> vi = new List<int>();
        List<Vector2> vc = new List<Vector2>();

        v.Add(Vector3.zero);
        vc.Add(Vector3.zero);

        // With 21 vertices per ring over 6 rings plus the center, the mesh has 127 vertices.
        int neighbors = 21;
        for (int i = 0; i < r_h.Length; i += 2)
        {
            float _r = r_h[i+0];
            float _h = r_h[i+1];

            int iRingStart = v.Count;
            // j runs one step past the ring so that _j wraps to 0 and the last segment joins back
            // to the ring's first vertex.
            for (int j = 0; j <= neighbors; j++)
            {
                int _j = j % neighbors;

                if (j < neighbors)
                {
                    float theta = j * Mathf.PI * 2 / neighbors;
                    Vector3 p = new Vector3(
                        Mathf.Sin(theta) * _r * scale.x,
                        depth * (_h + Random.Range(0f, 0.1f)) * scale.y,
                        Mathf.Cos(theta) * _r* scale.z
                        );
                    v.Add(p);
                    vc.Add(new Vector2(p.x,p.z));
                }

                if (j > 0)
                {
                    // The innermost ring fans out from the center vertex; for example, j=21 gives
                    // triangle 0,21,1.
                    if (i == 0)
                    {
                        vi.Add(0);
                        vi.Add(j);
                        vi.Add(1+_j);
                    }
                    else
                    {
                        // Later rings form two triangles per segment with the ring before, found
                        // by subtracting neighbors; for the second ring (start 22), j=1 gives
                        // 22,23,1 and 23,2,1.
                        vi.Add(iRingStart+(j-1));
                        vi.Add(iRingStart+(_j));
                        vi.Add(iRingStart+(j-1)-neighbors);

                        vi.Add(iRingStart+(_j));
                        vi.Add(iRingStart+(_j-neighbors));
                        vi.Add(iRingStart+(j-1)-neighbors);
                    }
                }
            }

        }

        var meshFilter = go.AddComponent<MeshFilter>();
        meshFilter.mesh.vertices = v.ToArray();
        // The normals start as zero placeholders and are computed from the triangles below.
        meshFilter.mesh.normals = new Vector3[v.Count];
        meshFilter.mesh.triangles = vi.ToArray();
        meshFilter.mesh.uv = vc.ToArray();
        meshFilter.mesh.RecalculateBounds();
        meshFilter.mesh.RecalculateNormals();

        MeshRenderer mr = go.AddComponent<MeshRenderer>();
        mr.material = moontex1_mtl1;

        return go;
    }
}
