/*
 * Each physics step, centres the ocean object on a point ahead of the player and lowers the wave
 * amplitude with altitude, then drives the ocean's own update. It must be added through Attach,
 * because Attach is what sets mtlpo.
 */
using UnityEngine;

public class LowPolyOceanPlayerInterface : MonoBehaviour {

    private MakeTerrainLowPolyOcean mtlpo = null;

    private float biasAhead = 0;

    public static LowPolyOceanPlayerInterface Attach(GameObject go, float biasAhead) {
        LowPolyOceanPlayerInterface lpopi = go.AddComponent<LowPolyOceanPlayerInterface>();
        lpopi.biasAhead = biasAhead;
        lpopi.mtlpo = go.GetComponent<MakeTerrainLowPolyOcean>();
        lpopi.mtlpo.DisplaySharpFaces = true;
        return lpopi;
    }

    void FixedUpdate () {
        if (Game1.pt1c == null) {
            return;
        }
        float h = Game1.pt1c.transform.position.y;

        float bias = h * 2.0f;
        bias += biasAhead;

        // The look-ahead is twice the height plus biasAhead, flattened to y = 0; at height 10 with
        // a bias of 50, the centre is 70 units ahead.
        Vector3 pos = Game1.pt1c.transform.position + Game1.pt1c.transform.rotation * Vector3.forward * bias;
        pos.y = 0;
        transform.position = pos;

        if (h > 0) {
            // (60 - h) / 50 is clamped to 0..1: full amplitude up to a height of 10, none from 60
            // upward, and 0.5 at a height of 35. It is set only while h > 0.
            float hAtt = (60 - h) / 50.0f;
            if (hAtt > 1) {
                hAtt = 1;
            }
            if (hAtt < 0) {
                hAtt = 0;
            }
            mtlpo.AmplitudeAttenuation = hAtt;
        }

        mtlpo.MyUpdate();

	}
}
