/*
 * Caches one instantiated material per exact color, so every caller asking for the same color
 * shares it, and a change to it shows on all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColoredMaterials
{
    static Dictionary<Color,Material> coloredMaterials = new Dictionary<Color, Material>();

	public static Material Get (Color c)
    {
        if (!coloredMaterials.ContainsKey(c))
        {
            Material t = Object.Instantiate(Resources.Load<Material>("Materials/colorizable_mtl")) as Material;
            t.color = c;

            coloredMaterials[c] = t;
        }
        return coloredMaterials[c];
	}
}
