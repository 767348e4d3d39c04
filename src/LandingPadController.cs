/*
 * Builds a landing pad under a new host object at the given position. The pad model is
 * instantiated as a child, its flat vertices are stretched, and a mesh collider is added after the
 * edit so that it is built from the reshaped mesh.
 */
using UnityEngine;

public class LandingPadController : MonoBehaviour {

    public static LandingPadController Create(Vector3 pos, float scale) {
        LandingPadController lpc = (new GameObject("LandingPadController.Create();")).AddComponent<LandingPadController>();
        lpc.transform.position = pos;
        GameObject go = Instantiate(Resources.Load<GameObject>("Models/landingpad1/landingpad1")) as GameObject;
        go.transform.parent = lpc.transform;
        go.transform.localPosition = Vector3.zero;

        MeshFilter mf = go.GetComponent<MeshFilter>();
        if (mf != null) {
            Mesh mesh = mf.mesh;
            Vector3[] vertices = new Vector3[mesh.vertices.Length];
            for (int i = 0; i < vertices.Length; i++) {
                vertices[i] = mesh.vertices[i];
                // Only vertices within 0.1 of local z = 0 are scaled in x and y, so with scale 2
                // the vertex (1, 1, 0.05) becomes (2, 2, 0.05) and the vertices above stay put.
                if (Mathf.Abs(vertices[i].z) < 0.1f) {
                    vertices[i].x *= scale;
                    vertices[i].y *= scale;
                }
            }
            mesh.vertices = vertices;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }
        go.gameObject.AddComponent<MeshCollider>();
        return  lpc;
    }
}
