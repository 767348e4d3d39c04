/*
 * Fits a rocket model on Awake: it copies one named leg child around the body and sets the body
 * child's texture from the saved ship setting. A null child name skips that step.
 */
using UnityEngine;

public class oldrocket1 : MonoBehaviour {
	
	const int numLegs = 3;
	
	string[] textureNames = new string[]{
		null,
		"plbm_red",
		"checkered_yellow",
	};

	public string legname;
	public string bodyname;

	void CloneTheLegs() {
		if(legname==null) return;
		GameObject leg1 = transform.Find(legname).gameObject;
		// The original leg counts as the first, so the copies sit at 120 and 240 degrees.
		for(int leg=1; leg<numLegs; leg++) {
			float angle = 360f*leg/numLegs;
			GameObject newGO = (Instantiate(leg1) as GameObject);
			newGO.transform.parent = leg1.transform.parent;
			newGO.transform.localRotation = Quaternion.Euler(270,angle,0);
		}
	}
	
	void TextureTheBody() {
		if(bodyname==null) return;

		GameObject body = transform.Find(bodyname).gameObject;
		// The modulo wraps any setting value into the table, and the null entry keeps the model's
		// own texture.
		var textureToUse = SETTINGS.playerShipBodyTexture % textureNames.Length;
		if(textureNames[textureToUse]!=null) {
			body.renderer.material.mainTexture = 
				Resources.Load<Texture2D>(string.Format("Models/oldrocket1/Textures/{0}",textureNames[textureToUse]));
		}
		body.transform.localRotation = Quaternion.Euler(270,180,0);
	}

	void Awake () {
		CloneTheLegs();
		TextureTheBody();
	}
	
}
