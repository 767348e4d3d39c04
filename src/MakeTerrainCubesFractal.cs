/*
 * Create only makes the object and stores scale; the terrain is built in Start. Start reads the
 * red channel of a 21 × 21 window of a fractal texture, starting at a random origin and wrapping
 * at the edges. The first pass finds the range of the samples, and the second pass places a cement
 * cube for each sample with its height normalised against that range.
 */
using UnityEngine;

public class MakeTerrainCubesFractal : MonoBehaviour {

    private float scale;

    /// <summary>
    /// Loaded on first use and cached for all later levels.
    /// </summary>
    private static Texture2D _fractal_64 = null;
    public static Texture2D fractal_64 {
        get {
            if (_fractal_64 == null) {
                _fractal_64 = Resources.Load<Texture2D>("Textures/fractals/fractal_64");
            }
            return _fractal_64;
        }
    }

    public static GameObject Create(float scale) {
        MakeTerrainCubesFractal mtFractal = (new GameObject()).AddComponent<MakeTerrainCubesFractal>();
        mtFractal.name = "MakeTerrainCubesFractal";
        mtFractal.scale = scale;

        return mtFractal.gameObject;
    }

    void Start() {

        Texture2D maptex = fractal_64;
        int map_x = Random.Range(0, maptex.width);
        int map_z = Random.Range(0, maptex.height);
        float minY = 0;
        float maxY = 0;
        float trueY = 0;

        for (int pass = 1; pass <= 2; pass++) {

            for (int ix = -10; ix <= +10; ix++) {
                for (int iz = -10; iz <= +10; iz++) {
                    // The cube's x comes from iz and the pixel's x also comes from iz, so the grid
                    // stays aligned with the texture.
                    float x = iz * scale;
                    float z = ix * scale;

                    trueY = 0;

                    int pix = iz;
                    int piz = ix;

                    pix += map_x;
                    piz += map_z;

                    // The loops wrap indices into the texture. For a width of 64 with map_x 60 and
                    // iz 10, pix is 70 and becomes 6.
                    while (pix < 0) {
                        pix += maptex.width;
                    }
                    while (pix >= maptex.width) {
                        pix -= maptex.width;
                    }
                    while (piz < 0) {
                        piz += maptex.height;
                    }
                    while (piz >= maptex.height) {
                        piz -= maptex.height;
                    }


                    Color col = maptex.GetPixel(pix, piz);
                    float gs = col.r;

                    if (pass == 1) {
                        // Both bounds start at 0, so for red values in 0..1, minY stays 0 and the
                        // range runs from 0 to maxY.
                        if (gs < minY) {
                            minY = gs;
                        }
                        if (gs > maxY) {
                            maxY = gs;
                        }

                    } else {
                        // When all samples equal minY, the height is gs × scale × 5. Otherwise it
                        // is normalised to 0..4 × scale; for example scale 10, gs 0.3 and maxY 0.6
                        // give 0.5, so a height of 20.
                        trueY = gs * scale * 5.0f;
                        if (maxY > minY) {
                            float dy = maxY - minY;
                            float gsn = (gs - minY) / dy;
                            trueY = gsn * scale * 4.0f;
                        }


                    }

                    if (pass == 2) {
                        GameObject go;
                        go = Instantiate(Resources.Load<GameObject>("Prefabs/cube_cement"), new Vector3(x, trueY, z), Quaternion.identity) as GameObject;
                        go.transform.parent = this.transform;
                        go.transform.localScale = Vector3.one * scale;
                    }
                }
            }
        }
    }
}
